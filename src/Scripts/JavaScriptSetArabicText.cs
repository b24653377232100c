/*
 * On start, passes the configured text through ArabicFixer.Fix and assigns the result to the
 * GUIText on the same GameObject.
 */
using System;
using UnityEngine;
using UnityArabicSupport;

[Serializable]
public class JavaScriptSetArabicText : MonoBehaviour
{
    public string text = string.Empty;

    public virtual void Start()
    {
        gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
