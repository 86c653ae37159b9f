using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the scrap money a kill earned for a few seconds.
/// </summary>
public class ScrapEarned : MonoBehaviour
{
    public static ScrapEarned Instance;

    public float showSeconds = 3f;
    private Text scrapText;

    void Awake()
    {
        Instance = this;
        scrapText = GetComponent<Text>();
    }

    public void StartAnimation(int amount)
    {
        StopAllCoroutines();
        StartCoroutine(show(amount));
    }

    IEnumerator show(int amount)
    {
        scrapText.text = "+" + amount;
        yield return new WaitForSeconds(showSeconds);
        scrapText.text = string.Empty;
    }
}
