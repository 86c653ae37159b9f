/*
 * Keeps the player's save state in one GameData object and reads or writes it as a binary file
 * under the persistent data path. Loading falls back to a fresh GameData, saved at once, when no
 * file exists. Other scripts change data through the shared instance and then call saveData to
 * persist it.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

public class DataHandler : MonoBehaviour {

    [HideInInspector]
    public GameData data;
    private string filename = "gamedata31.data";

    public static DataHandler instance = new DataHandler();

    private DataHandler() {
        loadData();
    }

    void Awake() {
        // Selects Mono's reflection-based serializer for BinaryFormatter.
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    public void saveData() {
        BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Create(Application.persistentDataPath +
                                            "/" + filename);
        // The file was just made by File.Create, so the whole current state replaces any earlier
        // save.
        bf.Serialize(file, this.data);
        file.Close();
    }

    public void loadData() {
        if (File.Exists(Application.persistentDataPath +
                "/" + filename)) {

            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath +
                        "/" + filename, FileMode.Open);
            this.data = (GameData)bf.Deserialize(file);
            file.Close();
        }
        else {
            Debug.Log("No save data found, creating file now.");
            // A new game starts with 100000 money, a starter mech and that mech's pieces marked
            // owned.
            this.data = new GameData();
            this.saveData();
        }
    }

    /// <summary>
    /// Serializable so BinaryFormatter can write all fields, including the private ownership table
    /// and the mech.
    /// </summary>
    [Serializable]
    public class GameData {
        public int killCount;
        public int money;
        private Dictionary<int, bool> ownedPieces;
        public MechConstruct mech;

        public GameData() {
            killCount = 0;
            money = 100000;
            ownedPieces = new Dictionary<int, bool>(); // pieceID to whether the player owns a piece or not. Faster to use than iterating through every piece in the game.
            mech = new MechConstruct();
            mech.createStarterMech();

            mech.getPiecesAsList().ForEach(p => { this.addOwnedPiece(p.pieceID); }); // initally add whatever the player spawned with to the list, since they own them
        }

        public bool attemptPurchase(int pieceID, int value) {
            // Example: money 500 and price 300 for an unowned piece leaves 200 and marks it owned.
            // An exact match is allowed, and any failure changes nothing.
            if (this.money >= value && !this.ownsPiece(pieceID)) {
                this.money -= value;
                this.addOwnedPiece(pieceID);
                return true;
            }

            return false;
        }

        private bool addOwnedPiece(int id) {
            // Checked first because Dictionary.Add throws on a duplicate key.
            if (!this.ownsPiece(id)) {
                this.ownedPieces.Add(id, true);
                return true;
            }
            return false;
        }

        public bool ownsPiece(int id) {
            return this.ownedPieces.ContainsKey(id);
        }

        public bool removeOwnedPiece(int id) {
            if (this.ownsPiece(id)) {
                this.ownedPieces.Remove(id);
                return true;
            }
            return false;
        }
    }
}
