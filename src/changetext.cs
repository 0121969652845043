using TMPro;
using UnityEngine;

public class changetext : MonoBehaviour
{
    public TMP_Text TextCB;
    public void SetText(string text)
    {
        // The text passed in is ignored; this label always gets the same fixed string.
        TextCB.text = "dsqdsqdsq";
    }
}
