// Stand-ins for the 2D toolkit: text meshes, sprites, sprite animators and the UI layouts and
// scrollable area. Each keeps what it is given and reports it to the screen (the frame's printed
// changes); there is no renderer here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    private string shownText;
    private Color shownColor = new Color(1f, 1f, 1f, 1f);

    public string text
    {
        get { return shownText; }
        set
        {
            if (value != shownText)
            {
                shownText = value;
                Engine.Changed(gameObject, "text", "text " + Engine.Quote(value));
            }
        }
    }

    public Color color
    {
        get { return shownColor; }
        set
        {
            shownColor = value;
            Engine.Changed(gameObject, "color", "color " + value);
        }
    }
}

public class tk2dSprite : MonoBehaviour
{
    private Color shownColor = new Color(1f, 1f, 1f, 1f);

    public string spriteName { get; private set; }

    public Color color
    {
        get { return shownColor; }
        set
        {
            shownColor = value;
            Engine.Changed(gameObject, "color", "color " + value);
        }
    }

    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
        Engine.Changed(gameObject, "sprite", "sprite " + Engine.Quote(newSpriteName));
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipName { get; private set; }

    public void Play(string name)
    {
        clipName = name;
        Engine.Changed(gameObject, "clip", "plays " + Engine.Quote(name));
    }

    public void PlayFromFrame(int frame)
    {
        Engine.Changed(gameObject, "clip", (clipName == null ? "plays" : "plays " + Engine.Quote(clipName)) + " from frame " + frame);
    }
}

public class tk2dUILayout : MonoBehaviour
{
    // The height of a blank layout: the art that would give it another size is missing.
    internal float size = 100f;
}

public class tk2dUILayoutItem
{
    public static tk2dUILayoutItem FixedSizeLayoutItem()
    {
        return new tk2dUILayoutItem();
    }
}

public class tk2dUILayoutContainer : tk2dUILayout
{
    internal readonly List<tk2dUILayout> layouts = new List<tk2dUILayout>();

    public int ItemCount
    {
        get { return layouts.Count; }
    }

    /// <summary>
    /// The item argument is ignored here, whereas in tk2d it decides how the layout is sized within
    /// the container.
    /// </summary>
    public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
    {
        layouts.Insert(index, layout);
        layout.transform.parent = transform;
    }

    public void RemoveLayout(tk2dUILayout layout)
    {
        layouts.Remove(layout);
        layout.transform.parent = null;
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public tk2dUILayoutContainer ContentLayoutContainer;
    public float ContentLength;
    public float Value;

    public float MeasureContentLength()
    {
        // Sums each held layout's fixed 100-unit size, whereas tk2d measures the bounds of the
        // content.
        return ContentLayoutContainer.layouts.Sum(l => l.size);
    }
}
