/*
 * Keeps a tooltip's text box and background image Multiplier pixels wide per character, at a fixed
 * 30 in height, and places the image horizontally according to type. Update polls the text every
 * frame but lays it out only when the character count changes, so a new text of the same length
 * keeps its old size and position. ClearText empties the text and collapses both rects to zero
 * width.
 */
using UnityEngine;
using UnityEngine.UI;

public class onchangeText: MonoBehaviour
{
    #region Variables
    public Image ToolTipImage;
    public Text ToolTipText;
    /// <summary>
    /// Chooses the placement in ChangeText: 0, 1 or 2. Any other value leaves the image at x = 0.
    /// </summary>
    public int type;
    int TextLength;
    public int Multiplier = 9;
    #endregion

    #region Dependencies
    void Start()
    {
        // Zero, so a tooltip that starts with text is laid out on the first Update.
        TextLength = 0;
    }

    void Update () {
        ChangeText();
    }

    public void ClearText()
    {
        ToolTipText.text = string.Empty;
        // TextLength goes back to 0 to match the empty text, so the next non-empty text triggers a
        // new layout.
        TextLength = ToolTipText.text.Length;
        ToolTipText.GetComponent<RectTransform>().sizeDelta = new Vector2(Multiplier * TextLength, 30);
        ToolTipImage.GetComponent<RectTransform>().sizeDelta = new Vector2(Multiplier * TextLength, 30);
        ToolTipImage.transform.position = new Vector3(0, ToolTipImage.transform.position.y, 0);

    }
    public void ChangeText()
    {
        if (TextLength != ToolTipText.text.Length)
        {
            TextLength = ToolTipText.text.Length;
            ToolTipText.GetComponent<RectTransform>().sizeDelta = new Vector2(Multiplier * TextLength, 30);
            ToolTipImage.GetComponent<RectTransform>().sizeDelta = new Vector2(Multiplier * TextLength, 30);
            ToolTipImage.transform.position = new Vector3(0, ToolTipImage.transform.position.y, 0);
            switch (type)
            {
                //[right->left]
                case 2:
                    // Integer division runs before the float conversion. With Multiplier 9 and 5
                    // characters, -(45) / 2 gives -22, so the image centre sits 22 pixels left of
                    // mid-screen.
                    float offset = -(Multiplier * TextLength) / 2;
                    ToolTipImage.transform.position = new Vector3(Screen.width / 2 + offset, ToolTipImage.transform.position.y, 0);
                    break;
                //[left->right]
                case 1:
                    float offset_x = (Multiplier * TextLength) / 2;
                    // Half the width from the screen's left edge, so the image's left side meets x
                    // = 0 when its pivot is centred.
                    ToolTipImage.transform.position = new Vector3(offset_x, ToolTipImage.transform.position.y, 0);
                    break;
                //[right]
                case 0:
                    float offset2 = -(Multiplier * TextLength) / 2;
                    // Half the width in from Screen.width, which right-aligns the image when its
                    // pivot is centred.
                    ToolTipImage.transform.position = new Vector3(Screen.width + offset2, ToolTipImage.transform.position.y, 0);
                    break;
            }
        }
    }
    #endregion

}
