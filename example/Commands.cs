/*
 * The player's part: takes typed commands, passes clicks and drags to the scripts as Unity's event
 * system does, runs frames, and prints what the scene holds.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    const string Usage = "commands: click NAME | drag NAME X Y | drop | wait SECONDS | show";
    static GameObject held;

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click" when words.Length == 2:
                    Click(words[1]);
                    break;
                case "drag" when words.Length == 4:
                    Drag(words[1], Number(words[2]), Number(words[3]));
                    break;
                case "drop":
                    Drop();
                    break;
                case "wait" when words.Length == 2:
                    Engine.Run(Number(words[1]));
                    break;
                case "show":
                    Show();
                    break;
                case null:
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"{e.GetType().Name}: {e.Message}");
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name, Func<GameObject, bool> fits)
    {
        return Engine.Objects.FirstOrDefault(live => live.name == name && live.activeInHierarchy && fits(live));
    }

    static void Click(string name)
    {
        GameObject clicked = Find(name, live => live.GetComponent<Button>()?.enabled == true || live.GetComponent<IPointerClickHandler>() != null);
        Button button = clicked?.GetComponent<Button>();
        if (clicked == null)
        {
            Console.WriteLine($"{name} can't be clicked");
        }
        else if (button?.enabled == true)
        {
            button.onClick.Invoke();
        }
        else
        {
            clicked.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }
    }

    /// <summary>Picks the icon up and holds it over the world point (x, y); one frame runs.</summary>
    static void Drag(string name, float x, float y)
    {
        held = Find(name, live => live.GetComponent<IDragHandler>() != null);
        if (held == null)
        {
            Console.WriteLine($"{name} can't be dragged");
            return;
        }
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        held.GetComponent<IBeginDragHandler>()?.OnBeginDrag(new PointerEventData());
        held.GetComponent<IDragHandler>().OnDrag(new PointerEventData());
        Engine.Frame();
    }

    static void Drop()
    {
        GameObject dropped = held;
        held = null;
        if (dropped == null)
        {
            Console.WriteLine("nothing is held");
            return;
        }
        dropped.GetComponent<IEndDragHandler>()?.OnEndDrag(new PointerEventData());
    }

    /// <summary>One line for each live, active object.</summary>
    static void Show()
    {
        foreach (GameObject live in Engine.Objects.Where(live => live.activeInHierarchy))
        {
            var line = new StringBuilder($"{live.name} {live.transform.position}");
            Text text = live.GetComponent<Text>();
            BaseHealth health = live.GetComponent<BaseHealth>();
            Slider slider = live.GetComponent<Slider>();
            Color? color = live.GetComponent<Image>()?.color ?? live.GetComponent<SpriteRenderer>()?.color;
            if (text != null)
            {
                line.Append($" text \"{text.text}\"");
            }
            if (health != null)
            {
                line.Append($" health {health.CurrentHealth}/{health.MaxHealth}");
            }
            if (slider != null)
            {
                line.Append(FormattableString.Invariant($" slider {slider.value:0.00}"));
            }
            if (color != null)
            {
                line.Append(FormattableString.Invariant($" alpha {color.Value.a:0.0}"));
            }
            if (live.GetComponent<Button>()?.enabled == false)
            {
                line.Append(" disabled");
            }
            Console.WriteLine(line);
        }
    }
}
