using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of a play session: builds the scene, turns one command a line into keys,
/// touches and UI events, and draws the screen as text. Every command but wait runs one frame
/// after its input, as the input arrives within a frame.
/// </summary>
public class Commands
{
    public readonly GameObject Me, Other;
    int players = 1;

    public Commands(int seed = 1)
    {
        (Me, Other) = Scene.Build(seed);
        Host.Frame();
    }

    public void Run(string line)
    {
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string Arg(int i) => i < words.Length ? words[i] : throw new ArgumentException(words[0] + ": missing argument");
        switch (words[0])
        {
            case "wait": Host.Run(Number(Arg(1))); return;
            case "hold": Input.SetKey(Key(Arg(1)), true); break;
            case "release": Input.SetKey(Key(Arg(1)), false); break;
            case "press": Input.SetKey(Key(Arg(1)), true); Host.Frame(); Input.SetKey(Key(Arg(1)), false); break;
            case "tap": Tap(Shown(Arg(1))); break;
            case "down": Zone(Shown(Arg(1)), true); break;
            case "up": Zone(Shown(Arg(1)), false); break;
            case "drag": Drag(Shown(Arg(1)).GetComponent<Slot>(), Arg(2)); break;
            case "touch": Input.TouchBegin(new Vector2(Number(Arg(1)), Number(Arg(2))), Finger(words, 3)); break;
            case "move": Input.TouchMove(new Vector2(Number(Arg(1)), Number(Arg(2))), Finger(words, 3)); break;
            case "lift": Input.TouchEnd(Finger(words, 1)); break;
            case "fps": Host.frameTime = 1 / Number(Arg(1)); break;
            case "join": PhotonNetwork.AnnouncePlayerConnected(new PhotonPlayer(++players)); break;
            case "hurt": Me.GetComponent<TanksMP.Player>().TakeDamage((int)Number(Arg(1)), Other.GetComponent<TanksMP.Player>()); break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
        Host.Frame();
    }

    static float Number(string s) =>
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new ArgumentException("not a number: " + s);

    /// <summary>The finger a touch command names after its other arguments; finger 0 when it names none.</summary>
    static int Finger(string[] words, int i) => i < words.Length ? (int)Number(words[i]) : 0;

    static KeyCode Key(string s) => Enum.TryParse(s, out KeyCode k) ? k : throw new ArgumentException("no key " + s);

    static GameObject Shown(string name)
    {
        var go = Scene.Find(name) ?? throw new ArgumentException("nothing named " + name);
        return go.activeInHierarchy ? go : throw new ArgumentException(name + " is not shown");
    }

    static PointerEventData Pointer(GameObject go) => new PointerEventData(null) { position = go.transform.position };

    /// <summary>A click: the object's own click handler, then the button action the scene wires to it.</summary>
    static void Tap(GameObject go)
    {
        go.GetComponent<IPointerClickHandler>()?.OnPointerClick(Pointer(go));
        go.GetComponent<Store>()?.OnClickStore();
        go.GetComponent<EquipStore>()?.OpenDescription();
        go.GetComponent<BulletReload>()?.Reload();
        go.GetComponent<BulletCharge>()?.Charge();
        if (go.name == "Buy")
            go.transform.parent.GetComponent<DescriptionImage>().TouchEquipStore();
    }

    /// <summary>Pointer down or up on a touch zone: its own handler and its button method.</summary>
    static void Zone(GameObject go, bool down)
    {
        var zone = go.GetComponent<MultiTouchZone>() ?? throw new ArgumentException(go.name + " is no touch button");
        if (down) zone.OnPointerDown(Pointer(go)); else zone.OnPointerUp(Pointer(go));
        switch (zone)
        {
            case FireTouchR r: if (down) r.FireRButtonDown(); else r.FireRButtonUp(); break;
            case FireTouchL l: if (down) l.FireLButtonDown(); else l.FireLButtonUp(); break;
            case TouchJump j: if (down) j.FireTouchDown(); else j.FireTouchUp(); break;
        }
    }

    /// <summary>Drags a slot onto another slot, or out: released at the screen centre, outside both inventories.</summary>
    static void Drag(Slot from, string to)
    {
        if (from == null)
            throw new ArgumentException("drag starts on a slot");
        var target = to == "out" ? null : Shown(to).GetComponent<Slot>() ?? throw new ArgumentException(to + " is no slot");
        var ev = Pointer(from.gameObject);
        from.OnBeginDrag(ev);
        ev.position = target == null ? new Vector2(960, 540) : (Vector2)target.transform.position;
        from.OnDrag(ev);
        target?.OnDrop(ev);
        from.OnEndDrag(ev);
    }

    /// <summary>The screen as text.</summary>
    public string Screen()
    {
        var s = new StringBuilder($"--- {Time.time:F2} s\n");
        foreach (var text in Scene.All().Select(g => g.GetComponent<Text>()))
            if (text != null && text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text))
                s.Append($"{text.name}: {text.text.Replace("\n", " | ")}\n");
        s.Append(Slots("Base")).Append(Slots("Unique"));
        s.Append($"store {Open("StoreImage")}, description {Open("DescriptionImage")}\n");
        foreach (var player in new[] { Me, Other })
        {
            var weapons = player.GetComponent<WeaponManager>();
            s.Append($"{player.name} {player.transform.position} facing {player.transform.eulerAngles.y:F0}, health {player.GetComponent<TanksMP.Player>().health}, ")
             .Append(player.activeSelf && !player.GetComponent<PlayerController>().GetIsDead() ? "alive" : "dead")
             .Append($", right {Name(weapons.go_currentWeaponR)}, left {Name(weapons.go_currentWeaponL)}\n");
        }
        return s.ToString();
    }

    /// <summary>An inventory slot by slot; * marks the highlighted slot, the held weapon's.</summary>
    static string Slots(string grid)
    {
        var slots = Scene.Find(grid).transform;
        var s = new StringBuilder(grid + ":");
        for (int i = 0; i < slots.childCount; i++)
        {
            var slot = slots.GetChild(i).GetComponent<Slot>();
            s.Append($" {i}={Name(slot.item)}").Append(slot.GetComponent<Image>().sprite == slot.ActivateSlotImage ? "*" : "");
        }
        return s.Append('\n').ToString();
    }

    static string Open(string name) => Scene.Find(name).activeSelf ? "open" : "closed";

    static string Name(UnityEngine.Object o) => o == null ? "-" : o.name;
}
