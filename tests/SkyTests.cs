/*
 * Builds the levels in process with Levels.Build and Engine.LoadLevel and steps frames with no
 * input. It checks light intensity, how far the skies turn and which objects follow the player.
 * Game.game_flag is static and shared, so each test clears it first.
 */
using System;
using UnityEngine;
using Xunit;

// The sky and the lights, in the levels as the host builds them.
public class SkyTests
{
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(null, false);
    }

    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

    [Fact]
    public void TheMapsSkiesTurnTheArchLightFlickersAndTheFirefliesFollow()
    {
        Array.Clear(Game.game_flag);
        Engine.BuildLevel = Levels.Build;
        Engine.LoadLevel("test");
        Light arch = GameObject.Find("arch_right").light;
        float first = arch.intensity;
        bool changed = false;
        for (int i = 0; i < 100; i++)
        {
            // On every frame the arch light must stay between 3.5 and 6, and it must differ from
            // its first value at least once.
            Frames(1);
            Assert.InRange(arch.intensity, 3.5f, 6);
            changed |= arch.intensity != first;
        }
        Assert.True(changed);
        // After the 100 frames, hosizora has turned 3 degrees about y and map_hosizora 1 degree
        // about z.
        Assert.Equal(3, GameObject.Find("hosizora").transform.eulerAngles.y, 2);
        Assert.Equal(1, GameObject.Find("map_hosizora").transform.eulerAngles.z, 2);
        Assert.Equal(At("Player"), At("hotaru"));
    }

    [Fact]
    public void TheForestsStarsTurnAndFollowOnlyWhileFlagEightyFiveIsSet()
    {
        Array.Clear(Game.game_flag);
        Engine.BuildLevel = Levels.Build;
        Engine.LoadLevel("event");
        Frames(10);
        // With flag 85 clear, the forest sky stays at 0 and hosituizui stays at y -50.
        Assert.Equal(0, GameObject.Find("hosizora_eve").transform.eulerAngles.y);
        Assert.Equal(-50, At("hosituizui").y);
        Game.game_flag[85] = 1;
        Frames(100);
        Assert.Equal(3, GameObject.Find("hosizora_eve").transform.eulerAngles.y, 2);
        Vector3 player = At("Player");
        // With the flag set, hosituizui and ryuusei sit at fixed offsets from the player after 100
        // frames.
        Assert.Equal(new Vector3(-15, 13, 13) + player, At("hosituizui"));
        Assert.Equal(new Vector3(-19.3f, 12.2f, 3.2f) + player, At("ryuusei"));
        // Cleared again so that later tests start without it.
        Game.game_flag[85] = 0;
    }
}
