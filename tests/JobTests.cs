/*
 * Drives the game through the text commands that Program.Do reads and checks the results:
 * positions, energies, scene indices and the sound lines printed to the console. xunit builds a
 * new instance for each test, so each one starts with empty captured output and with build index 1
 * opened again, and tests that need the menu open 0 themselves. Walk and Press turn moves into
 * command sequences, and At, Stats and Energy find objects by name. Player energies start at 3, as
 * the first transfer and E-key tests show.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the example's scenes and commands, then the error paths.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Holds everything written to Console since the constructor ran; Count and the E-key test read
    /// it.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// Output is redirected before the level opens, so lines printed while opening are captured
    /// too.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(printed);
        Scenes.Register();
        Engine.Open(1);
    }

    static void Do(params string[] lines)
    {
        // The lines run in order; the commands used are axis, run, hold, release, click and
        // choose.
        foreach (string line in lines) Program.Do(line);
    }

    static EnergyManager Energy => GameObject.Find("GameManager").GetComponent<EnergyManager>();
    static PlayerStats Stats(int id) => Energy.player_stats[id];
    static Transform At(string name) => GameObject.Find(name).transform;
    /// <summary>
    /// Counts lines rather than occurrences, so a line holding the text twice counts once.
    /// </summary>
    int Count(string text) => printed.ToString().Split('\n').Count(line => line.Contains(text));

    // Walks a player by its Horizontal axis (5 units a second) for the frames that reach x.
    static void Walk(int id, float x)
    {
        // Runs one frame per 0.1 units. From x 0 to 3 this sends "axis 0 1", "run 30", "axis 0 0";
        // a target equal to the start gives axis 0 and run 0.
        float from = At("Player" + id).position.x;
        Do($"axis {id} {Math.Sign(x - from)}", $"run {(int)Math.Round(Math.Abs(x - from) / 0.1f)}", $"axis {id} 0");
    }

    /// <summary>
    /// The button is held for exactly one frame, and the frame after release lets a later press
    /// count as new.
    /// </summary>
    static void Press(int id, string button) => Do($"hold {id} {button}", "run 1", $"release {id} {button}", "run 1");

    // Player 0 on the Negative pad (x 6), player 1 on the Positive pad (x 3).
    static void OntoPads()
    {
        // Player 0 goes first, so player 1 crosses the Negative pad's position on its way to x 3.
        Walk(0, 6);
        Walk(1, 3);
    }

    [Fact]
    public void Walk_moves_a_player_by_its_axis_unless_locked()
    {
        Walk(0, 3);
        Assert.Equal(3, At("Player0").position.x, 2);
        // After the lock, Walk(0, 1) runs 20 frames with axis -1, yet x stays at 3.
        At("Player0").GetComponent<PlayerMovement>().lockMovement(true);
        Walk(0, 1);
        Assert.Equal(3, At("Player0").position.x, 2);
    }

    [Fact]
    public void Transfer_moves_one_unit_between_the_pads_with_its_sounds()
    {
        // Player 1 is second onto the Positive pad and stays when player 0 leaves for the Negative.
        Walk(0, 3);
        Walk(1, 3);
        Walk(0, 6);
        Press(1, "Transfer");
        // The sender pays at once; the receiver's unit arrives within the next 12 frames.
        Assert.Equal(2, Stats(1).current_energy);
        Assert.Equal(3, Stats(0).current_energy);
        Do("run 12");
        Assert.Equal(4, Stats(0).current_energy);
        Assert.Equal(1, Count("Player1 plays InCharge_EnergyLoss_v1"));
        Assert.Equal(1, Count("Player1 plays InCharge_EnergyReceive_v1"));
        // Player 1 is second onto the Negative pad and stays when player 0 leaves for the Positive.
        Walk(1, 6);
        Walk(0, 3);
        Press(0, "Transfer");
        Do("run 12");
        Assert.Equal(new[] { 3, 3 }, new[] { Stats(0).current_energy, Stats(1).current_energy });
        // Both on the Transfer pad: the second one there sends.
        Walk(0, 9);
        Walk(1, 9);
        Press(1, "Transfer");
        Do("run 12");
        // From 3 and 3, player 1 sends from the Transfer pad, giving 4 and 2.
        Assert.Equal(new[] { 4, 2 }, new[] { Stats(0).current_energy, Stats(1).current_energy });
    }

    [Fact]
    public void Broken_negative_pad_costs_the_sender_two_for_one()
    {
        Walk(0, 3);
        Walk(1, 6);
        // This first transfer leaves player 0 at 2 and player 1 at 4 once the walks that follow
        // run frames.
        Press(0, "Transfer");
        // Player 0 is second onto the Broken pad and stays when player 1 leaves for the Transfer pad.
        Walk(1, 12);
        Walk(0, 12);
        Walk(1, 9);
        Press(1, "Transfer");
        Do("run 25");
        // Player 1 pays two (4 to 2) while player 0 gains one (2 to 3).
        Assert.Equal(2, Stats(1).current_energy);
        Assert.Equal(3, Stats(0).current_energy);
    }

    [Fact]
    public void Water_takes_one_and_the_carpet_adds_one()
    {
        Walk(0, 15);
        Assert.Equal(2, Stats(0).current_energy);
        Walk(0, 18);
        // The water at x 15 takes 3 to 2 and the carpet at x 18 brings it back to 3.
        Assert.Equal(3, Stats(0).current_energy);
    }

    [Fact]
    public void Energy_bar_lights_one_sprite_a_unit()
    {
        Walk(0, 15);
        // One extra frame lets the bar follow the energy of 2 left by the water.
        Do("run 1");
        bool[] lit = At("EnergyBar0").GetComponentsInChildren<SpriteRenderer>().Select(s => s.enabled).ToArray();
        Assert.Equal(new[] { true, true, false, false, false, false, false }, lit);
    }

    [Fact]
    public void Crusher_drops_for_enough_energy_hides_the_player_under_it_and_returns()
    {
        Walk(0, 22);
        Assert.Equal(4, At("Crusher").position.y);
        Stats(1).current_energy = 5;
        Do("axis 1 1", "run 250");
        float lockedAt = At("Player1").position.x;
        Assert.InRange(lockedAt, 19.9f, 20.1f);
        Assert.False(At("Player0").GetComponent<SpriteRenderer>().enabled);
        Assert.All(At("Player0").Cast<Transform>(), child => Assert.False(child.gameObject.activeSelf));
        Assert.False(At("Lightbulb").GetComponent<SpriteRenderer>().enabled);
        // Both energies are read only after player 1 is held near x 20 and player 0 is hidden.
        Assert.Equal(new[] { 4, 6 }, new[] { Stats(0).current_energy, Stats(1).current_energy });
        Do("run 50", "axis 1 0");
        // With the axis still held, player 1 moves again once the lock ends.
        Assert.True(At("Player1").position.x > lockedAt);
        Do("run 60");
        Assert.Equal(4, At("Crusher").position.y);
        Walk(1, 19.9f);
        Walk(1, 21);
        Do("run 60");
        // The second pass brings the crusher down to 0.9 while player 1 keeps its energy of 6.
        Assert.Equal(0.9f, At("Crusher").position.y, 3);
        Assert.Equal(6, Stats(1).current_energy);
    }

    [Fact]
    public void Elevator_rises_with_a_player_on_it_and_sinks_after()
    {
        Walk(0, 25);
        // Energy is set only after x 25, past the water and carpet that the earlier test shows
        // change it.
        Stats(0).current_energy = 4;
        Walk(0, 27);
        Do("run 60");
        Assert.Equal(2, At("Elevator").position.y);
        Assert.Equal(2, At("Player0").position.y, 3);
        Walk(0, 30);
        Do("run 60");
        Assert.Equal(0, At("Elevator").position.y);
        Walk(0, 27);
        Do("run 60");
        Assert.Equal(2, At("Elevator").position.y);
    }

    [Fact]
    public void Activators_send_the_platform_to_their_ends_and_the_shuttle_shuttles()
    {
        Walk(0, 25);
        Stats(0).current_energy = 6;
        Walk(0, 31);
        Do("run 60");
        // Vector2 equality here compares exact positions.
        Assert.True(At("Platform").position == new Vector2(40, 5));
        Walk(0, 34);
        Do("run 60");
        Assert.True(At("Platform").position == new Vector2(34, 8));
        Walk(0, 37);
        Walk(0, 39);
        Do("run 60");
        Assert.True(At("Platform").position == new Vector2(31, 7));
        // Samples the shuttle's x after each of 300 single frames.
        float[] shuttle = Enumerable.Range(0, 300).Select(_ => { Do("run 1"); return At("Shuttle").position.x; }).ToArray();
        Assert.Contains(49f, shuttle);
        Assert.True(Array.LastIndexOf(shuttle, 45f) > Array.IndexOf(shuttle, 49f));
        // More than 90 of the 300 samples sit at 45.
        Assert.True(shuttle.Count(x => x == 45f) > 90);
    }

    [Fact]
    public void Teleporter_activator_turns_the_portal_on_and_it_moves_a_player()
    {
        Portal portal = At("Portal").GetComponent<Portal>();
        Walk(0, 25);
        Stats(0).current_energy = 6;
        Walk(0, 53);
        Assert.True(portal.isActive);
        // The activation sound plays once even though Walk runs many frames on the activator.
        Assert.Equal(1, Count("Teleporter_Activator plays Activator_On_v1"));
        Walk(1, 57);
        // Player 1 aimed for 57 but ends between 62 and 64 after being moved by the portal.
        Assert.InRange(At("Player1").position.x, 62, 64);
        Walk(0, 50);
        Assert.False(portal.isActive);
    }

    [Fact]
    public void Both_players_at_their_exits_load_the_next_level()
    {
        Do("axis 0 1", "axis 1 1", "run 650", "axis 0 0");
        // Right after the 650 frames the level is still build index 1; it changes within the next
        // 50.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Do("run 50");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Both_holding_reset_reload_the_level()
    {
        Walk(0, 3);
        // Player 0 never releases Reset, so it is still held when player 1 also presses it.
        Do("hold 0 Reset", "run 2");
        // One player holding Reset alone leaves the level as it is.
        Assert.Equal(3, At("Player0").position.x, 2);
        Do("hold 1 Reset", "run 2");
        Assert.Equal(0, At("Player0").position.x);
    }

    [Fact]
    public void Chirp_plays_the_players_sound_but_not_over_itself()
    {
        Press(0, "Chirp");
        Press(0, "Chirp");
        // The second press comes two frames after the first, while the chirp is still playing.
        Assert.Equal(1, Count("Player0 plays Chirp_v1"));
        Do("run 25");
        Press(0, "Chirp");
        Assert.Equal(2, Count("Player0 plays Chirp_v1"));
    }

    [Fact]
    public void Music_of_a_sharing_player_fades_toward_its_energy()
    {
        OntoPads();
        Press(1, "Transfer");
        Do("run 100");
        AudioSource[] music = At("Music").GetComponent<MusicManager>().sources;
        // Player 0, who received nothing, keeps full volume.
        Assert.Equal(1, music[0].volume);
        Assert.InRange(music[1].volume, 0.97f, 0.99f);
        Do("run 3700");
        // Player 1 sent one unit and has 2 of 7 left; its volume falls toward 2/7 from above
        // without passing it.
        Assert.InRange(music[1].volume, 2 / 7f - 0.011f, 2 / 7f);
    }

    [Fact]
    public void Menu_start_runs_the_curtain_through_the_loading_of_level_one()
    {
        Engine.Open(0);
        Transform curtain = At("Curtain");
        // The curtain starts 2160 above with a width of 3840, before Start is clicked.
        Assert.Equal(2160, curtain.position.y);
        Assert.Equal(3840, ((RectTransform)curtain).sizeDelta.x);
        Do("click Start", "run 120");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The same curtain object is still found after level one loads.
        Assert.Same(curtain, At("Curtain"));
        Assert.True(curtain.position.y < 0);
        Do("run 240");
        // After another 240 frames the curtain is back where it started.
        Assert.Equal(new Vector2(0, 2160), (Vector2)curtain.position);
    }

    [Fact]
    public void Language_dropdown_lists_the_file_and_sets_the_menu_texts()
    {
        Engine.Open(0);
        Assert.Equal(new[] { "English", "Deutsch", "Francais", "Espanol" }, At("Language").GetComponent<Dropdown>().options);
        Do("choose Language 2");
        // The choose command sets the value through the dropdown, so onValueChanged fires as it
        // would for a player's choice.
        Assert.Equal(2, At("Language").GetComponent<Dropdown>().value);
        Assert.Equal("Bienvenue", At("Welcome_Text").GetComponent<Text>().text);
        Assert.Equal("Jouer", At("Play_Text").GetComponent<Text>().text);
    }

    [Fact]
    public void E_key_prints_player_zeros_energy()
    {
        Do("hold E", "run 1");
        // Only player 0's starting energy of 3 is checked, as the last line printed.
        Assert.EndsWith("3" + Environment.NewLine, printed.ToString());
    }

    [Fact]
    public void Transfer_is_refused_without_pads_from_one_and_into_full()
    {
        // The codes traced here: -2 with no pads, -1 when the sender has 1 left, 1 when the
        // receiver is full, 0 when a unit is sent.
        Assert.Equal(-2, Energy.TransferEnergy(0, 1));
        OntoPads();
        Stats(1).current_energy = 1;
        // Player 1's energy is raised to 3 afterwards, so the refused sender can send again.
        Assert.Equal(-1, Energy.TransferEnergy(1, 0));
        Stats(1).current_energy = 3;
        Stats(0).current_energy = 7;
        Assert.Equal(1, Energy.TransferEnergy(1, 0));
        // A unit on its way counts toward the receiver's maximum.
        Stats(0).current_energy = 6;
        Assert.Equal(0, Energy.TransferEnergy(1, 0));
        // The receiver is at 6 with one unit on its way, so it counts as full.
        Assert.Equal(1, Energy.TransferEnergy(1, 0));
        Do("run 12");
        // Each of the three refusals (-1, 1, 1) plays the sound once.
        Assert.Equal(3, Count("Player1 plays CantTransfer_v1"));
        // Player 1 went from 3 to 2 for the one unit sent, and player 0 reached 7.
        Assert.Equal(new[] { 7, 2 }, new[] { Stats(0).current_energy, Stats(1).current_energy });
    }

    [Fact]
    public void Energy_stays_within_its_bounds()
    {
        Stats(0).current_energy = 7;
        // Adding at 7 is refused with 1, while reducing from 7 returns 0 and leaves 6.
        Assert.Equal(1, Energy.AddEnergy(0));
        Assert.Equal(0, Energy.ReduceEnergy(0));
        Stats(1).current_energy = 0;
        Assert.Equal(-1, Energy.ReduceEnergy(1));
        Do("run 15");
        Assert.Equal(new[] { 6, 0 }, new[] { Stats(0).current_energy, Stats(1).current_energy });
    }

    [Fact]
    public void Half_rate_transfer_with_three_or_less_moves_nothing()
    {
        // The flags are set directly, so neither player stands on a pad.
        Stats(0).sending_open = true;
        Stats(1).receiving_open = true;
        Stats(1).receive_half = true;
        Assert.Equal(-1, Energy.TransferEnergy(0, 1));
        Do("run 30");
        Assert.Equal(new[] { 3, 3 }, new[] { Stats(0).current_energy, Stats(1).current_energy });
    }

    [Fact]
    public void Activators_do_nothing_below_their_limitor()
    {
        // Walking straight to x 31 crosses the water and carpet, so energy stays at 3.
        Walk(0, 31);
        Do("run 30");
        Assert.False(At("Platform").GetComponent<Moving_Platforms>().isMoving);
        Walk(0, 53);
        Assert.False(At("Portal").GetComponent<Portal>().isActive);
    }

    [Fact]
    public void Language_line_without_a_colon_is_no_language()
    {
        Engine.Open(0);
        Language_Selection selection = At("Language").GetComponent<Language_Selection>();
        // Replaces the language_text field with a header line and a single language line.
        Engine.Set(selection, "language_text", new TextAsset { text = "Languages\nEnglish:Welcome,Play" });
        // The three calls rebuild the list from the new text, then fill the dropdown.
        selection.ResetLanguageList();
        selection.ExtractLanguage();
        selection.SetLanguageOptions();
        // Only "English" is listed; the "Languages" header line, which has no colon, is not taken
        // as a language.
        Assert.Equal(new[] { "English" }, At("Language").GetComponent<Dropdown>().options);
    }
}
