using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class PreviewItem : MonoBehaviour
{
    //Materials 
    public Material m1000;
    public Material m2000;
    public Material m3000;
    public Material m4000;

    //preview Render body object.
    public static GameObject prevPart;

    //Preview Render body parts
    public GameObject legs;
    public GameObject body;
    public GameObject arms;

    //material int
    int material;
    bool fat = false;

    //Preview Render image
    public GameObject image;
    public GameObject placeHolder;

    /// <summary>
    /// Shows a preview of the named piece, destroying the previous one. Only "F"/"S" names whose
    /// second letter is 'A' are parsed; the text after the first space picks the part, and the
    /// digits in the first word pick the material.
    /// </summary>
    public void previewPiece(string pieceName, bool garage)
    {
        
        // Both entries start null, so for names that skip the parsing below, split[1] is null.
        // That passes the string.Empty check and falls to the default case, which shows the
        // placeholder.
        string[] split = new string[2];

        image.GetComponent<Image>().enabled = true;
        placeHolder.GetComponent<Image>().enabled = false;

        if (prevPart != null)
        {
            // prevPart is static, so this also removes a preview left by any other PreviewItem.
            Destroy(prevPart);
        }

        //Fat = F; Skinny = S;
        //A = arm, Leg = L & B = body

        //For store, these are not needed with new material implementation.
        if (pieceName[0] == 'F' || pieceName[0] == 'S')
        {
            if (pieceName[1] == 'A')
            {

                if (pieceName[0] == 'F')
                {
                    fat = true;
                }
                else
                {
                    fat = false;
                }

                //splits the material number from the body from the second space
                split = pieceName.Split();
                // Takes the first run of digits, e.g. "FA2000" gives 2000. int.Parse throws if the
                // first word has no digits.
                material = int.Parse(Regex.Match(split[0], @"\d+").Value);
            }
        }
        
        //main switch statement to create the preview part, from here, 
        //additional cases will need to be made to create a different 
        //preview for a different body part.
        if (!garage)
        {
            if (split[1] != string.Empty)
            {
                switch (split[1])
                {

                    case "Legs":
                        prevPart = Instantiate(legs, transform.position + Vector3.down * 1.5f + Vector3.right * 0.5f, Quaternion.identity);
                        prevPart.transform.Rotate(Vector3.up, 90);
                        prevPart.transform.Rotate(Vector3.forward, 90);
                        break;

                    case "Arms":
                        prevPart = Instantiate(arms, transform.position + Vector3.down * 0.1f + Vector3.right * 0.5f, Quaternion.identity);
                        prevPart.transform.Rotate(Vector3.left, 90);
                        prevPart.transform.Rotate(Vector3.forward, 30);
                        break;

                    case "Body":
                        prevPart = Instantiate(body, transform.position + Vector3.down * 0.1f , Quaternion.identity);
                        prevPart.transform.rotation = Quaternion.Euler(33, -173, -164);
                        break;
                    default:
                        image.GetComponent<Image>().enabled = false;
                        placeHolder.GetComponent<Image>().enabled = true;
                        break;
                }
            }
            else
            {
                image.GetComponent<Image>().enabled = false;
                placeHolder.GetComponent<Image>().enabled = true;
            }
        }
        else
        {
            if (split[1] != string.Empty)
            {
                switch (split[1])
                {

                    case "Legs":
                        prevPart = Instantiate(legs, transform.position + Vector3.up, Quaternion.identity);
                        break;

                    case "Arms":
                        prevPart = Instantiate(arms, transform.position + Vector3.up * 0.05f + Vector3.right * 0.5f, Quaternion.identity);
                        prevPart.transform.rotation = Quaternion.Euler(-13, 117, -15);
                        break;

                    case "Body":
                        prevPart = Instantiate(body, transform.position + Vector3.down * 0.1f + Vector3.left * 0.3f, Quaternion.identity);
                        prevPart.transform.rotation = Quaternion.Euler(-16, 24, -18);
                        break;
                    default:
                        image.GetComponent<Image>().enabled = false;
                        placeHolder.GetComponent<Image>().enabled = true;
                        break;
                }
            }
            else
            {
                image.GetComponent<Image>().enabled = false;
                placeHolder.GetComponent<Image>().enabled = true;
            }
        }
        //It looks odd, but it is actually placing the material on top of the current, as in the bots have two material layers,
        //The top layer is the semi-transparent one.
        if (prevPart != null)
        {
            //checks which material to apply to the preview Render
            //Go through a series of if statements to decide which material will be placed on the preview render
            if (!fat)
            {
                //Skinny text is laid over to form the pieces in the garage, but the store just uses one material.
                switch (material)
                {
                    case 1000:
                        prevPart.GetComponent<Renderer>().material = m1000;
                        break;

                    case 2000:
                        prevPart.GetComponent<Renderer>().material = m2000;
                        break;

                    case 3000:
                        prevPart.GetComponent<Renderer>().material = m3000;
                        break;

                    case 4000:
                        prevPart.GetComponent<Renderer>().material = m4000;
                        break;

                    default:
                        prevPart.GetComponent<Renderer>().material = m1000;
                        break;
                }
                // Skinny pieces drop child 0 and keep only the base material. The prefab must have
                // at least one child, or GetChild throws.
                Destroy(prevPart.transform.GetChild(0).gameObject);
            }
            else
            {

                //Fat text is laid over to form the pieces in the garage.
                switch (material)
                {
                    case 1000:
                        prevPart.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = m1000;
                        break;

                    case 2000:
                        prevPart.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = m2000;
                        break;

                    case 3000:
                        prevPart.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = m3000;
                        break;

                    case 4000:
                        prevPart.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = m4000;
                        break;

                    default:
                        prevPart.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = m1000;
                        break;
                }
            }
        }
    }
}
