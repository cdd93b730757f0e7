/*
 * Builds a store list from data. At Start, SetUpData clones the Layout template once per
 * InAppDataLayout entry, parents each clone under this object and fills its child Text elements,
 * then hides the template.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class InAppDataLayout
{
    public string Heading;
    public string Price;
    public string CurrencyToGain;
}

public class InAppDesigner : MonoBehaviour
{
    public InAppDataLayout[] Layouts;
    public GameObject Layout;
    public enum Arrangement { Vertical ,Horizontal}

    void Start()
    {
        SetUpData();    
    }

    void Update () 
    {
	}

    void SetUpData()
    {
        foreach(InAppDataLayout dataLayout in Layouts)
        {
            GameObject g = Instantiate(Layout);
            g.name = dataLayout.Heading;
            g.transform.SetParent(transform);
            g.transform.localScale = Vector3.one;

            // Matching uses a substring of each Text object's name. A child whose name holds
            // several keys is written once per key in the order Price, Heading, Currency, and the
            // last write wins.
            foreach(Text texts in g.transform.GetComponentsInChildren<Text>())
            {
                if (texts.name.Contains("Price"))
                {
                    texts.text = dataLayout.Price;
                }
                if(texts.name.Contains("Heading"))
                {
                    texts.text = dataLayout.Heading;
                }
                if(texts.name.Contains("Currency"))
                {
                    texts.text = dataLayout.CurrencyToGain;
                }
            }
        }
        Layout.SetActive(false);
    }
}
