/*
 * Button description for a popup, holding a color name, text and optional extra text. SetColor
 * stores the enum value's name as the color string.
 */
using UnityEngine;

public class PopUpButtonTemplate
{

    public string Color;
    public string Text;
    public string AdditiveText = string.Empty;

    // Constructor ----------------------------------------------------------------------------------------------------

    public PopUpButtonTemplate(string color, string text) 
    {
        this.Color = color;
        this.Text = text;
    }

    public void SetColor(PopupButtonColor colorType)
    {
        this.Color = colorType.ToString();
    }

}
