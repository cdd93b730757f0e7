/*
 * Builds a runtime tuning panel for any MonoBehaviour by reflection. Start lists the target's
 * public fields. For each int, float or bool field it clones the template slider, labels the clone
 * with the field name and current value, and hooks its change event to write the new value back
 * through UpdateFieldsValues. Fields of other types get no slider, and the template is hidden once
 * the clones are made.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class ReflectionSetiings : Ace 
{
    public Text debugText;
    public MonoBehaviour bheaviour;
    public Slider mainSlider;
    private Dictionary<string, Text> FieldAndText = new Dictionary<string, Text>();

    void Start()
    {
        FieldInfo[] fields = bheaviour.GetType().GetFields();

        foreach (var item in fields)
        {
            // FieldInfo.ToString gives the type name and the field name separated by a space, such
            // as "System.Int32 integer", and the two parts become the switch key and the label.
            CreateSliders(item.ToString().Split(' ')[0], item.ToString().Split(' ')[1],item.GetValue(bheaviour).ToString());
            Debug(item.ToString().Split(' ')[0]);
        }

        mainSlider.gameObject.SetActive(false);
    }

    int i = 16;

    private void CreateSliders(string typeName, string fieldName ,string val)
    {
        switch (typeName)
        {
            case "System.Int32":
                Slider newSlider = Instantiate(mainSlider);
                newSlider.transform.SetParent(mainSlider.transform.parent);
                newSlider.transform.GetChild(0).GetComponent<Text>().text = fieldName + ":" + val;
                // The range reaches four times the current value on either side, so integer = 3
                // gives -12 to 12. A field at 0 gets a 0 to 0 range and cannot be changed.
                newSlider.minValue = int.Parse(val) * -4;
                newSlider.maxValue = int.Parse(val) * 4;

                newSlider.onValueChanged.AddListener((float sliderValue)=> {
                    newSlider.transform.GetChild(0).GetComponent<Text>().text = fieldName + ":" + Mathf.RoundToInt(sliderValue);
                    // Rounding keeps the boxed value an int, so SetValue matches the Int32 field;
                    // a boxed float would not convert.
                    UpdateFieldsValues(fieldName, Mathf.RoundToInt(sliderValue));
                });
                break;
            case "System.Single":
                Slider newSlider2 = Instantiate(mainSlider);
                newSlider2.transform.SetParent(mainSlider.transform.parent);
                newSlider2.transform.GetChild(0).GetComponent<Text>().text = fieldName + "::" + val + "f";
                newSlider2.minValue = float.Parse(val) * -4;
                newSlider2.maxValue = float.Parse(val) * 4;
                newSlider2.onValueChanged.AddListener((float sliderValue) => {
                    newSlider2.transform.GetChild(0).GetComponent<Text>().text = fieldName + ":" + (sliderValue);
                    UpdateFieldsValues(fieldName, sliderValue);
                });
                break;
            case "System.Boolean":
                Slider newSlider3 = Instantiate(mainSlider);
                newSlider3.transform.SetParent(mainSlider.transform.parent);
                newSlider3.transform.GetChild(0).GetComponent<Text>().text = fieldName + "::" + val;
                newSlider3.minValue = 0;
                newSlider3.maxValue = 1;
                newSlider3.onValueChanged.AddListener((float sliderValue) => {
                    newSlider3.transform.GetChild(0).GetComponent<Text>().text = fieldName + ":" + sliderValue;
                    UpdateFieldsValues(fieldName, sliderValue , true);
                });
                break;
            default:
                break;
        }
    }

    void UpdateFieldsValues(string fieldName, object val , bool isBoolean = false)
    {
        if (isBoolean)
        {
            bool v = false;

            // Booleans use a 0 to 1 slider, and only values above 0.5 set true, so 0.5 itself
            // stays false.
            if (float.Parse(val.ToString()) > 0.5f)
            {
                v = true;
            }
            bheaviour.GetType().GetField(fieldName).SetValue(bheaviour, v);
        }
        else
        {
            bheaviour.GetType().GetField(fieldName).SetValue(bheaviour, val);
        }
    }

    void Debug(string str)
    {
    }

    void Debug(object Object)
    {
        Debug(Object.ToString());
    }
}
