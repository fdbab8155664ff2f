/*
 * Text label that, whenever its text is set, picks a character size from a table indexed by text
 * length and re-initializes an optional outline font so the outline follows the new text.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class StageButtonText : MonoBehaviour
{
    [SerializeField]
    protected TextMesh      textMesh    = null;

    [SerializeField]
    protected List<float>   length      = null;

    [SerializeField]
    protected Cross.OutlineFont outlineFont = null;

    public virtual string Text
    {
        get
        {
            return textMesh == null ? string.Empty : textMesh.text;
        }
        set
        {
            if( textMesh == null )
            {
                return;
            }
            textMesh.text   = value;
            Refresh();
        }
    }

    protected virtual void Refresh()
    {
        Scaling();
        
        if( outlineFont != null )
        {
            outlineFont.Initialize();
        }
    }
    
    protected virtual void Scaling()
    {
        // Text of n characters uses length[n-1]; e.g. "abc" uses length[2]. Empty text, or a table
        // shorter than the text, leaves the size unchanged.
        if( textMesh == null || length == null || textMesh.text.Length <= 0 || length.Count < textMesh.text.Length )
        {
            return;
        }
        textMesh.characterSize  = length[textMesh.text.Length - 1];
    }
}
