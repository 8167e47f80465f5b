/*
 * Two-step rate-us dialog. A yes or no answer fills and animates the answer panel. Its right
 * button then either rates through RateUsController or opens a feedback mail, and its left button
 * just hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsPanel : MonoBehaviour
{
    // Indexes into RateUsController.RateUsList: track 10, a new block's first track, a bought bike.
    public const int onNumberTrack = 0;
    public const int onBlock = 1;
    public const int onBuy = 2;

    public GameObject YesNoPanel;
    public GameObject AnswerPanel;
    public Text AnswerPanelText;
    public Text AnswerPanelLeftButtonText;
    public Text AnswerPanelRightButtonText;

    /// <summary>
    /// Set by ButoonAnswerAction and read by RightButtonClick; it stays false until the first
    /// answer.
    /// </summary>
    private bool AnswerIs;

    public void ButoonAnswerAction( bool answer )
    {
        AnswerIs = answer;
        AnswerPanelLeftButtonText.text = LocalizationController.Instance.GetLocalizedString("rate_later");

        if (answer)
        {
            AnswerPanelRightButtonText.text = LocalizationController.Instance.GetLocalizedString("rate_rate");
            AnswerPanelText.text = LocalizationController.Instance.GetLocalizedString("rate_us_title");
        }
        else
        {
            AnswerPanelRightButtonText.text = LocalizationController.Instance.GetLocalizedString("rate_send");
            AnswerPanelText.text = LocalizationController.Instance.GetLocalizedString("rate_developers");
        }
        YesNoPanel.animation.Play();
        AnswerPanel.animation.Play();
    }

    public void LeftButtonClick()
    {
        // Hides the panel without the analytics event that RateUsController.ButtonCloseClicked
        // sends.
        RateUsController.Instance.HideRateUsPanel();
    }

    public void RightButtonClick()
    {
        if (AnswerIs)
        {
            RateUsController.Instance.Rate();
        }
        else
        {
            // A "no" answer opens a mail draft with a fixed subject and an empty body, addressed
            // to the support address.
            UM_ShareUtility.SendMail("Stickman Trials Suggestions", string.Empty, "support@game-studio.example");
        }
    }
}
