/*
 * Draws a top band and a bottom band of texture over the screen region given by
 * GameResolution.self, but only after ShowBack(true) has been called; both textures are loaded
 * once in Awake.
 */
using UnityEngine;

public class TopAndBottom : MonoBehaviour
{
    Texture Top;
    Texture Bottom;

    bool VisibleBack = false;

    void Awake()
    {
        Top = Resources.Load("Textures/DungeonUI/back", typeof(Texture2D)) as Texture;
        Bottom = Resources.Load("Textures/DungeonUI/back", typeof(Texture2D)) as Texture;
    }

    void OnGUI()
    {
        var _GameResolution = GameResolution.self;

        // The offsets and size are read again on every OnGUI call, so the bands follow any change
        // to that region.
        float x = _GameResolution.OffSetX;
        float y = _GameResolution.OffSetY;
        float width = _GameResolution.OffSetWidth;
        float height = _GameResolution.OffSetHeight;

        if (VisibleBack)
        {
            GUI.depth = 50;
            // The top band covers the top 20% of the height. The bottom band starts at 66.5% and
            // is 33% tall.
            GUI.DrawTexture(new Rect(x, y, width, height / 10 * 2), Top);
            GUI.DrawTexture(new Rect(x, y + height / 10 * 6.65f, width, height / 10 * 3.3f), Bottom);
        }
    }

    public void ShowBack(bool p_VisibleBack)
    {
        VisibleBack = p_VisibleBack;
    }
}
