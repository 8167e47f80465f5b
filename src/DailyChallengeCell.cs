/*
 * Sets the look of one calendar cell as done, current or empty, by changing the cell image's
 * sprite and tint and its text colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyChallengeCell : MonoBehaviour
{
    private Color32 DoneCellColor = new Color32(255, 255, 255, 120);
    private Color32 CurrentCellColor = new Color32(255, 255, 255, 255);
    private Color32 EmptyCellColor = new Color32(0, 0, 0, 120);

    public Sprite DoneCellSprite;
    public Sprite CurrentCellSprite;
    public Image CellImage;
    public Text CellText;

    public void SetDoneCell()
    {
        CellImage.color = Color.white;
        CellImage.sprite = DoneCellSprite;
        CellText.color = DoneCellColor;
    }

    public void SetCurrentCell()
    {
        CellImage.color = Color.white;
        CellImage.sprite = CurrentCellSprite;
        CellText.color = CurrentCellColor;
    }

    public void SetEmptyCell()
    {
        // A clear tint hides the image and leaves its sprite unchanged, and the text is dimmed to
        // a translucent black.
        CellImage.color = Color.clear;
        CellText.color = EmptyCellColor;
    }
}
