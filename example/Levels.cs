// The host's level tables: there are no scene files, so each level is built here when it loads, with
// the objects its scripts look up by tag, name and child name, each src/ script attached where its
// own code shows it belongs, and a box collider where a script needs one (tap targets, trigger zones).
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Each name is compared exactly and at most one branch matches, so an unknown level name
    /// builds nothing and leaves the level empty.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "op") Title();
        if (level == "test") Map();
        if (level == "event") Rooms();
    }

    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    /// <summary>
    /// A null tag leaves the object's default tag, so such objects can only be found by name. The
    /// rotation is Euler(turnX, turnY, 0), so roll is always zero.
    /// </summary>
    static GameObject O(string name, string tag, Vector3 at, float turnY = 0, float turnX = 0)
    {
        var o = new GameObject(name);
        if (tag != null) o.tag = tag;
        o.transform.position = at;
        o.transform.rotation = Quaternion.Euler(turnX, turnY, 0);
        return o;
    }

    // A GUI picture at a viewport position; z orders the pictures (the larger, the nearer).
    static GameObject Gui(string name, string tag, float x, float y, float z, bool shown = true)
    {
        var o = O(name, tag, V(x, y, z));
        // GUITexture.GetScreenRect multiplies the scale by the screen size, so a zero scale leaves
        // the rectangle as just the pixel inset placed at the anchor.
        o.transform.localScale = V(0, 0, 0);
        // A hidden picture still exists and can still be found by name or tag; only its drawing
        // and Show's listing skip it.
        o.AddComponent<GUITexture>().enabled = shown;
        return o;
    }

    static GameObject Text(string name, string tag, float x, float y, float z, string text = "")
    {
        var o = O(name, tag, V(x, y, z));
        // Show skips texts whose string is empty, so a Text built without a string is not printed
        // until a script fills it.
        o.AddComponent<GUIText>().text = text;
        return o;
    }

    // A model with a renderer and, when it is a tap target or a trigger zone, a box collider.
    static GameObject Thing(string name, string tag, Vector3 at, float size = 0, bool trigger = false, float turnY = 0, float turnX = 0)
    {
        var o = O(name, tag, at, turnY, turnX);
        // Every model gets a renderer so that callers can switch renderer.enabled off.
        o.AddComponent<Renderer>();
        // With size 0 there is no collider, and Physics.Raycast only hits colliders, so such a
        // model cannot be tapped. For a trigger of size 2 the box is 2 × 3 × 2, scaled further by
        // localScale in BoxCollider.Bounds.
        if (size > 0)
        {
            var box = o.AddComponent<BoxCollider>();
            box.size = trigger ? V(size, 3, size) : V(size, size, size);
            box.isTrigger = trigger;
        }
        return o;
    }

    static GameObject Sound(string tag, bool loop)
    {
        var o = O(tag, tag, V(0, 0, 0));
        o.AddComponent<AudioSource>().loop = loop;
        return o;
    }

    static GameObject Player(Vector3 at, float turnY, params string[] clips)
    {
        // The player gets no box collider. Raycast skips character controllers, so a tap passes
        // through the player, and overlaps use the controller's 0.3 radius.
        var o = Thing("Player", "Player", at, 0, false, turnY);
        o.AddComponent<CharacterController>();
        var animation = o.AddComponent<Animation>();
        // Every clip is 1.5 seconds long. Animation.Play returns false for a clip not added here,
        // so each level must list every clip its scripts play.
        foreach (string clip in clips) animation.AddClip(clip, 1.5f);
        return o;
    }

    static GameObject Camera(string tag, Vector3 at, float turnY, bool on = true)
    {
        // Camera.main only returns a camera that is tagged MainCamera, enabled and active.
        var o = O(tag, tag, at, turnY);
        o.AddComponent<Camera>().enabled = on;
        return o;
    }

    static void Title()
    {
        Camera("MainCamera", V(0, 1.5f, -4), 0);
        // An alpha of 0 keeps this picture out of Show's listing. Its z of 5 puts it above every
        // other title picture except the two z 6 pictures.
        Gui("fadeout", "fadeout", 0.5f, 0.5f, 5).guiTexture.color = new Color(0, 0, 0, 0);
        Text("copyright", "copyright", 0.5f, 0.5f, 1, "(C) the developers");
        Gui("title", "title", 0.5f, 0.5f, 1).AddComponent<title>();
        var start = Gui("hajimekara", "hajimekara", 0.5f, 0.5f, 1);
        // If the clip fails to load, clip stays null and AudioSource.Play reports nothing.
        start.AddComponent<AudioSource>().clip = (AudioClip)Resources.Load("cursor");
        start.AddComponent<hajimekara>();
        var go = Gui("tudukikara", "tudukikara", 0.5f, 0.5f, 1);
        go.AddComponent<AudioSource>().clip = (AudioClip)Resources.Load("cursor");
        go.AddComponent<tudukikara>();
        Gui("osusume", "osusume", 0.5f, 0.5f, 1).AddComponent<osusume>();
        Gui("cre", "cre", 0.5f, 0.5f, 6, false);
        Gui("edgazou", "edgazou", 0.5f, 0.5f, 6, false);
        Player(V(0, 0.5f, 0), 180, "sitdown");
        // These models have no size and so no collider. With their renderers off they are neither
        // seen nor tappable until a script turns the renderer on.
        Thing("body", "body", V(0, 0.5f, 0)).renderer.enabled = false;
        Thing("kutu", "kutu", V(0, 0.1f, 0)).renderer.enabled = false;
        Thing("usagi", "usagi", V(0.6f, 0.3f, 0), 0, false, 0, 270).renderer.enabled = false;
        O("LIGT", "LIGT", V(0, 3, 0)).AddComponent<Light>().enabled = false;
        Sound("bgm", true);
        O("oped", null, V(0, 0, 0)).AddComponent<oped>();
        O("NendAdBanner", null, V(0, 0, 0)).AddComponent<NendAdBannerController>();
    }

    // What the map and the rooms share: the player, the camera, the eight buttons, the sounds, the
    // dialogue window, the tap reader and the Back key.
    static void Common(string window, Vector3 home, float turnY)
    {
        // The player is built first, so Map and Rooms can find it with GameObject.Find("Player")
        // right after Common returns.
        Player(home, turnY, "idle", "walk", "neru_stop", "okiru", "kaoageru", "kaohuru", "utumuku", "utumuku_stop", "sitdown", "ba-ru");
        // All eight buttons start at viewport (0, 0) with zero scale, which per GetScreenRect puts
        // each at the bottom-left corner, sized only by its pixel inset.
        Gui("UPbtn", "UPbtn", 0, 0, 1).AddComponent<upbtn>();
        Gui("RIGHTbtn", "RIGHTbtn", 0, 0, 1).AddComponent<rightbtn>();
        Gui("DOWNbtn", "DOWNbtn", 0, 0, 1).AddComponent<downbtn>();
        Gui("LEFTbtn", "LEFTbtn", 0, 0, 1).AddComponent<leftbtn>();
        Gui("rUbtn", "rUbtn", 0, 0, 1).AddComponent<rupbtn>();
        Gui("rRbtn", "rRbtn", 0, 0, 1).AddComponent<rrightbtn>();
        Gui("rDbtn", "rDbtn", 0, 0, 1).AddComponent<rdownbtn>();
        Gui("rLbtn", "rLbtn", 0, 0, 1).AddComponent<rleftbtn>();
        var touch = O("Touchyou", null, V(0, 0, 0));
        touch.AddComponent<WEclick>();
        touch.AddComponent<idoukaiten>();
        Sound("bgm", true);
        Sound("se", false);
        // The window's name differs per level and it carries no tag, so it is found by name. Its
        // zero alpha keeps it out of Show's listing while enabled.
        var box = Gui(window, null, 0.5f, 0.5f, 3, false);
        box.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);
        box.AddComponent<ConvSys>();
        // These three texts sit at z 4, in front of the window at z 3. Host's Watcher reads the
        // dialogue text and the two choices through the ConvSys on the window.
        foreach (string part in new[] { "text", "sentaku1", "sentaku2" })
        {
            var t = Text(part, null, 0.5f, 0.5f, 4);
            t.guiText.enabled = false;
            t.transform.parent = box.transform;
        }
        Gui("next", null, 0.5f, 0.5f, 4, false).transform.parent = box.transform;
        Gui("chara", null, 0.5f, 0.5f, 4, false).transform.parent = box.transform;
        O("Quitat", null, V(0, 0, 0)).AddComponent<Quitat>();
    }

    static void Map()
    {
        // Turn 180 faces the player toward −z. The camera is placed 1 unit higher and 5 units
        // further along +z, turned 200.
        Common("kaiwabox", V(-1.692f, 0.938f, -6.055f), 180);
        GameObject.Find("Player").AddComponent<CharaCtr>();
        Camera("MainCamera", V(-1.692f, 1.938f, -1.055f), 200).AddComponent<cameractr>();
        // Because eveCAM starts disabled, Camera.main resolves to the MainCamera built just before
        // it.
        Camera("eveCAM", V(-1.7f, 4, -20), 0, false);
        var game = O("Game", null, V(0, 0, 0));
        // Both fade pictures are parented to Game before the Game component is added.
        Gui("fade", null, 0, 0, 2, false).transform.parent = game.transform;
        Gui("fade_boyake", null, 0, 0, 1, false).transform.parent = game.transform;
        game.AddComponent<Game>();
        Gui("SAVEbtn", "SAVEbtn", 0, 0, 1).AddComponent<savebtn>();
        Thing("usagi", "usagi", V(2.6f, 0.63f, -5.89f), 0.6f, false, 276, 270).AddComponent<usagi>();
        Thing("ba-ru", "ba-ru", V(33.7f, 0.5f, -15.6f), 0, false, 0, 270).renderer.enabled = false;
        // The box is 6 per side but scaled by 0.1, giving an effective 0.6 box. It starts at y −5,
        // below the home spot.
        Thing("evemark", null, V(0, -5, 0), 6).AddComponent<evemark>().transform.localScale = V(0.1f, 0.1f, 0.1f);
        Thing("evemarkpar", "evemarkpar", V(0, -5, 0)).AddComponent<ParticleSystem>();
        // Tap targets around the house, each in its own direction from the player's home spot.
        Thing("bench", null, V(-4.7f, 0.5f, -6), 1, false, 90).AddComponent<bench>();
        Thing("bench_usa", null, V(-6.2f, 0.5f, -1.5f), 1, false, 90).AddComponent<bench_usa>();
        Thing("bech_break", null, V(-9, 0.7f, -3), 1).AddComponent<bech_break>();
        Thing("gomibako", null, V(1.3f, 0.5f, -9), 1).AddComponent<gomibako>();
        Thing("hairenai", null, V(-7.5f, 0.9f, -11), 1).AddComponent<hairenai>();
        Thing("atari_jihanki", null, V(-10.5f, 1, -9.5f), 1).AddComponent<atari_jihanki>();
        Thing("atari_otearai", null, V(6.5f, 1, -2.5f), 1).AddComponent<atari_otearai>();
        var fountain = Thing("Fountain", "Fountain", V(4.3f, 0.5f, -12), 2);
        fountain.AddComponent<ParticleEmitter>();
        fountain.AddComponent<hunsui>();
        // Trigger zones: the gate just ahead of the home spot, and each door behind the spot it returns the player to.
        Thing("mon", null, V(-1.692f, 1, -9.5f), 2, true).AddComponent<mon>();
        Thing("tosyositu", null, V(-25.45f, 1, -26.06f), 1, true).AddComponent<tosyositu>();
        Thing("heya", null, V(-10.3f, 1, 28.5f), 1, true).AddComponent<heya>();
        Thing("hashi", null, V(-48, 1, 0.88f), 1, true).AddComponent<hashi>();
        Thing("hosizora", "hosizora", V(0, 0, 0)).AddComponent<hosizora>();
        // The light's intensity is set to 4 against the default of 1.
        O("arch_right", "arch_right", V(0, 3, -14)).AddComponent<Light>().intensity = 4;
        Thing("map_hosizora", null, V(0, 0, 0)).AddComponent<map_hosizora>();
        var fireflies = O("hotaru", "hotaru", V(0, 0, 0));
        fireflies.AddComponent<ParticleSystem>();
        fireflies.AddComponent<partic>();
        var light = O("gamelight", "gamelight", V(0, 10, 0)).AddComponent<Light>();
        light.color = new Color(0.3647059f, 0.6f, 0.91764706f, 0.40392157f);
    }

    static void Rooms()
    {
        // Here the player faces +z (turn 0), the opposite of the map's 180.
        Common("kaiwaboxeve", V(-1.67f, -2.86f, 2.29f), 0);
        GameObject.Find("Player").AddComponent<CharaCtr>();
        Camera("MainCamera", V(0, 2, -5), 0).AddComponent<cameractr>();
        var eve = O("Event", null, V(0, 0, 0));
        Gui("fade", null, 0, 0, 2, false).transform.parent = eve.transform;
        eve.AddComponent<Event>();
        // All five lights sit at (0, 5, 0) with default settings, each named after its tag.
        foreach (string tag in new[] { "LIGT", "LIGT2", "genkanlight1", "genkanlight2", "girllight" }) O(tag, tag, V(0, 5, 0)).AddComponent<Light>();
        // These twelve models have no size, so none has a collider and none can be tapped.
        foreach (string tag in new[] { "zutabukuro", "ba-ru_eve", "ba-ru_eve2", "hasi_eve", "heya_eve", "tosyositu_eve", "living_eve", "douro_eve", "genkan_eve", "jihanki1_eve", "jihanki2_eve", "hyousiki_eve" }) Thing(tag, tag, V(0, 0, 0));
        Thing("hosizora_eve", "hosizora_eve", V(-120, 0, 80)).AddComponent<hosizora_eve>();
        // These two models start 50 units below the origin.
        Thing("hosituizui", null, V(0, -50, 0)).AddComponent<hosituizui>();
        Thing("ryuusei", null, V(0, -50, 0)).AddComponent<ryuusei>();
        // This model has clips but no collider and no character controller. Its clips play for 1.5
        // seconds each, like the player's.
        var oba = Thing("oba", "oba", V(-56.1f, 1.044f, 4.318f));
        var walks = oba.AddComponent<Animation>();
        foreach (string clip in new[] { "idle", "walk", "utumuku" }) walks.AddClip(clip, 1.5f);
        Thing("evemark_eve", null, V(0, -5, 0), 6).AddComponent<evemark_eve>().transform.localScale = V(0.1f, 0.1f, 0.1f);
        Thing("evemarkpar", "evemarkpar", V(0, -5, 0)).AddComponent<ParticleSystem>();
        // The 0.6 box is solid rather than a trigger, so it is a tap target.
        Thing("usagi_eve", null, V(0, -5, 0), 0.6f).AddComponent<usagi_eve>();
        // The room (heya): its props, the family altar and the exit door behind the arrival spot.
        Thing("atari_desk", null, V(5.7f, 0.9f, -2), 0.8f).AddComponent<atari_desk>();
        Thing("atari_tansu", null, V(5.2f, 0.9f, 1), 0.8f).AddComponent<atari_tansu>();
        Thing("atari_tv", null, V(-2.5f, 0.9f, 1.5f), 0.8f).AddComponent<atari_tv>();
        Thing("atari_hon", null, V(-2.5f, 0.5f, -1.5f), 0.8f).AddComponent<atari_hon>();
        Thing("atari_bed", null, V(2.732f, 0.5f, 3.3f), 0.8f).AddComponent<atari_bed>();
        Thing("butudan", "butudan", V(0.5f, 0.8f, 3.3f), 0.8f).AddComponent<butudan>();
        // A size 1 trigger is a 1 × 3 × 1 box, so at y 1 it spans y −0.5 to 2.5.
        Thing("heya_tobira", "heya_tobira", V(2.73f, 1, -5.5f), 1, true).AddComponent<heya_tobira>();
        // The library (tosyositu): three shelves and the exit door.
        Thing("hondana1", null, V(58.5f, 1.2f, 1.7f), 0.8f).AddComponent<hondana1>();
        Thing("hondana2", null, V(54.48f, 1, 2.4f), 0.8f).AddComponent<hondana2>();
        Thing("hondana3", null, V(51, 1.2f, 1.7f), 0.8f).AddComponent<hondana3>();
        Thing("tosyo_tobira", "tosyo_tobira", V(61.1f, 1, -6), 1, true).AddComponent<tosyositu_tobira>();
        // The forest bridge, walked along x: its exit behind the arrival spot, its end past the rabbit,
        // both zones raised above the line of sight from the camera, which looks up from below.
        Thing("hasi_deguti", null, V(-168.5f, 10, 82), 1, true).AddComponent<hasi_deguti>();
        Thing("hashi_syuuten", null, V(-100, 10, 82), 1, true).AddComponent<hashi_syuuten>();
    }
}
