/*
 * Builds each scene the engine loads by build index: Register maps 0 to Menu and both 1 and 2 to
 * Level, so the two level indices build the same layout. The builders create objects through
 * Thing, Zone, Box and Platform, add the game's scripts and fill their fields, going through
 * Engine.Set where a field may be private. AddComponent only queues a script, and Engine.Frame
 * sends Awake and Start later, so every value set in a builder is in place before those run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: each scene by build index, built from the game's scripts with the values a
/// scene file would give them. 0 is the menu; 1 and 2 are the level. The README maps the level.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, Menu);
        Engine.AddScene(1, Level);
        Engine.AddScene(2, Level);
    }

    static void Menu()
    {
        // Resize_Curtain comes first, so Level_Switch's Start reads the curtain's resized place.
        GameObject curtain = new GameObject("Curtain", typeof(RectTransform));
        // The Resize_Curtain's curtain field gets the Image on the same object.
        Engine.Set(curtain.AddComponent<Resize_Curtain>(), "curtain", curtain.AddComponent<Image>());
        Level_Switch levelSwitch = curtain.AddComponent<Level_Switch>();
        curtain.AddComponent<DontDestroy>();

        GameObject start = new GameObject("Start", typeof(RectTransform));
        Start_Game startGame = start.AddComponent<Start_Game>();
        Engine.Set(startGame, "startButton", start.AddComponent<Button>());
        // The Start button's script is handed the Level_Switch that sits on the curtain object.
        Engine.Set(startGame, "switch_level", levelSwitch);

        GameObject language = new GameObject("Language", typeof(RectTransform));
        Language_Selection selection = language.AddComponent<Language_Selection>();
        // Loads Resources/languages.wav or, failing that, Resources/languages.txt; the field gets
        // null if neither file exists.
        Engine.Set(selection, "language_text", Resources.Load("languages"));
        Engine.Set(selection, "language_dropdown", language.AddComponent<Dropdown>());
        Engine.Set(selection, "welcome_text", Label("Welcome"));
        Engine.Set(selection, "play_text", Label("Play"));
    }

    static Text Label(string text)
    {
        // The object is named after the text plus "_Text", so the "Welcome" label is found as
        // "Welcome_Text"; the RectTransform makes it a UI object.
        Text label = new GameObject(text + "_Text", typeof(RectTransform)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Level()
    {
        GameObject manager = Thing("GameManager", 0, 0);
        EnergyManager energy = manager.AddComponent<EnergyManager>();
        // Two entries, both 3, one for each player id used below.
        energy.current_energies = new[] { 3, 3 };
        manager.AddComponent<Resetter>();
        manager.AddComponent<NextLevel>();

        for (int id = 0; id < 2; id++)
        {
            // Player 0 stands at x 0 and player 1 at x -2; the "Player" tag is what Portal checks
            // before moving an object.
            GameObject player = Thing("Player" + id, -2 * id, 0, "Player");
            player.AddComponent<SpriteRenderer>();
            Box(player, 1, 1, false);
            player.AddComponent<Rigidbody2D>();
            // playerID must be set here, before PlayerMovement's Awake uses it to fetch its
            // Rewired player.
            player.AddComponent<PlayerMovement>().playerID = id;
            player.AddComponent<PlayerController>();
            player.AddComponent<AudioSource>().clip = Clip("Chirp_v1");
            // The bar is a child one unit above its player, so moving the player's transform
            // carries the bar and its segments along.
            GameObject bar = Thing("EnergyBar" + id, -2 * id, 1, parent: player);
            for (int i = 0; i < 7; i++)
                Thing("Bar" + id + "." + i, -2 * id - 0.6f + 0.2f * i, 1, parent: bar).AddComponent<SpriteRenderer>();
            bar.AddComponent<EnergyBar>();
        }

        GameObject music = Thing("Music", 0, 0);
        for (int i = 0; i < 2; i++)
            Thing("Music" + i, 0, 0, parent: music).AddComponent<AudioSource>();
        // MusicManager gets its own object, whose two children each carry an AudioSource.
        music.AddComponent<MusicManager>().music = music;

        // Zones stand 3 apart. A 1-wide player touches a 1.6-wide zone within 1.3 of its centre,
        // so the pad at 3 covers 1.7 to 4.3 and the pad at 6 covers 4.7 to 7.3.
        Zone("Positive_Pad", 3).AddComponent<Positive_Pad>();
        Zone("Negative_Pad", 6).AddComponent<Negative_Pad>();
        Zone("Transfer_Pad", 9).AddComponent<Transfer_Pad>();
        Zone("Broken_Negative_Pad", 12).AddComponent<Broken_Negative_Pad>();
        // The water and the carpet are handed the level's EnergyManager directly.
        Engine.Set(Zone("Water_Object", 15).AddComponent<Water_Object>(), "energyManager", energy);
        Engine.Set(Zone("Carpet_Pad", 18).AddComponent<Carpet_Pad>(), "energyManager", energy);

        // A solid body and a tall trigger zone that reaches the floor; the lightbulb lies below.
        GameObject crusherObject = Thing("Crusher", 22, 4, "Crusher");
        crusherObject.AddComponent<SpriteRenderer>();
        Box(crusherObject, 1, 1, false);
        // The trigger box is centred at y 4 and spans y -1 to 9, so it covers a player standing on
        // the row.
        Box(crusherObject, 3, 10, true);
        crusherObject.AddComponent<AudioSource>();
        Crusher crusher = crusherObject.AddComponent<Crusher>();
        crusher.limitor = 4;
        crusher.endPos = 0.9f;
        crusher.dur = 0.5f;
        crusher.seconds = 1.5f;
        crusher.moveSound = Clip("Crusher_Move_v1");
        crusher.impactSound = Clip("Crusher_Impact_v1");
        // The lightbulb stands at the crusher's x, four units lower.
        GameObject bulb = Thing("Lightbulb", 22, 0);
        bulb.AddComponent<SpriteRenderer>();
        Box(bulb, 1, 1, false);
        bulb.AddComponent<AudioSource>();
        bulb.AddComponent<Lightbulb>();

        GameObject elevatorObject = Thing("Elevator", 27, 0);
        elevatorObject.AddComponent<SpriteRenderer>();
        Box(elevatorObject, 2, 0.4f, false);
        // The trigger box has a Zone's size, centred on the elevator itself.
        Box(elevatorObject, 1.6f, 6, true);
        Elevator elevator = elevatorObject.AddComponent<Elevator>();
        elevator.limitor = 3;
        elevator.endPos = 2;
        elevator.dur = 1;

        // Platforms ride above the zones, so only players reach the activators.
        Moving_Platforms platform = Platform("Platform", 34);
        // All three activators drive the one platform at x 34, each on a different trigger event
        // and toward its own end point.
        Activator("Activator_Enter", 31, platform, actMovingPlat.ActivationType.TriggerEnter, new Vector2(40, 5));
        Activator("Activator_Stay", 34, platform, actMovingPlat.ActivationType.TriggerStay, new Vector2(34, 8));
        Activator("Activator_Exit", 37, platform, actMovingPlat.ActivationType.TriggerExit, new Vector2(31, 7));
        Moving_Platforms shuttle = Platform("Shuttle", 45);
        // start_position and isInfinite go through Engine.Set, while end_position is assigned
        // directly as a public field.
        Engine.Set(shuttle, "start_position", new Vector2(45, 5));
        shuttle.end_position = new Vector2(49, 5);
        Engine.Set(shuttle, "isInfinite", true);

        // The portal at 57 sends players to (62, 0); the activator at 53 is the actTeleporter
        // given this portal.
        GameObject gate = Zone("Portal", 57);
        gate.AddComponent<SpriteRenderer>();
        Portal portal = gate.AddComponent<Portal>();
        portal.destination = new Vector2(62, 0);
        GameObject teleporterObject = Zone("Teleporter_Activator", 53);
        teleporterObject.AddComponent<AudioSource>();
        actTeleporter teleporter = teleporterObject.AddComponent<actTeleporter>();
        teleporter.portal = portal;
        teleporter.limitor = 3;

        // One exit zone per player, each setting only its own player's flag.
        Zone("Exit0", 65).AddComponent<ExitTrigger>().playerOneTrigger = true;
        Zone("Exit1", 68).AddComponent<ExitTrigger>().playerTwoTrigger = true;
    }

    static Moving_Platforms Platform(string name, float x)
    {
        GameObject platform = Thing(name, x, 5);
        platform.AddComponent<SpriteRenderer>();
        Box(platform, 2, 0.5f, false);
        platform.AddComponent<AudioSource>();
        // Platforms hang at height 5 as 2 by 0.5 solid boxes.
        return platform.AddComponent<Moving_Platforms>();
    }

    static void Activator(string name, float x, Moving_Platforms platform, actMovingPlat.ActivationType act, Vector2 end)
    {
        GameObject zone = Zone(name, x);
        zone.AddComponent<AudioSource>();
        actMovingPlat activator = zone.AddComponent<actMovingPlat>();
        activator.platform = platform;
        activator.act = act;
        activator.limitor = 3;
        activator.endPos = end;
        activator.moveDur = 1;
    }

    static GameObject Thing(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector2(x, y);
        // A null parent leaves the object at the root. Positions are world positions, so attaching
        // the parent after placing the object does not move it.
        thing.transform.parent = parent?.transform;
        return thing;
    }

    // A trigger zone standing on the row, tall enough for a player carried up, and narrow enough
    // that a player (1 wide) never touches two zones at once.
    static GameObject Zone(string name, float x)
    {
        GameObject zone = Thing(name, x, 0);
        Box(zone, 1.6f, 6, true);
        return zone;
    }

    static void Box(GameObject thing, float width, float height, bool trigger)
    {
        BoxCollider2D box = thing.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    /// <summary>
    /// Sound effects live under SFX. A missing file gives a null clip.
    /// </summary>
    static AudioClip Clip(string name) => (AudioClip)Resources.Load("SFX/" + name);
}
