using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Steps Math.Round(seconds * 30) frames of 1/30 s: Run(0.1f) is 3 frames, Run(2.9f) is 87, and
    /// 1/60 s or less is no frame.
    /// </summary>
    static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds * 30); i++) Engine.Step(1f / 30f); }
    static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

    static Zombie Start()
    {
        Scene.Build();
        Run(0.1f);
        return Zombie.Instance;
    }

    /// <summary>
    /// Idle reads as "0"; other ids give a name such as "Sleep", or their number, as the last test
    /// shows.
    /// </summary>
    static string State => BasicState.ToString(Zombie.Instance.currentState.id);
    static string Clip => Zombie.Instance.animation.CurrentClip;
    static AudioSource Source => MusicController.Instance.Source;
    /// <summary>
    /// One character per mesh renderer in list order, "1" when enabled: "0011" hides the first two
    /// and shows the last two.
    /// </summary>
    static string Shown(Zombie z) => string.Concat(z.ModelMeshRenderers.Select(p => p.enabled ? "1" : "0"));

    [Fact]
    public void IdleLooksAroundAfterSevenToFifteenSeconds()
    {
        Start();
        Assert.Equal("idle", Clip);
        while (Clip == "idle" && Time.time < 16) Run(1f / 30f);
        Assert.Equal("looking", Clip);
        Assert.InRange(Time.time, 7f, 15.2f);
        Run(2.1f);
        Assert.Equal("idle", Clip);
        Assert.Equal("0", State);
    }

    [Fact]
    public void TickleNeedsADragOverFiftyPixels()
    {
        Start();
        Input.Press(240, 300);
        Run(0.1f);
        // 40 pixels down from the press point is not yet a tickle; the next move makes 60 and
        // starts it.
        Input.Move(240, 340);
        Run(0.1f);
        Assert.Equal("idle", Clip);
        Input.Move(240, 360);
        Run(0.1f);
        Assert.Equal("itchi", Clip);
        Input.Release();
        Run(1.6f);
        Assert.Equal("idle", Clip);
    }

    [Fact]
    public void SlapsFromEitherSide()
    {
        Start();
        // From x 140, 30 pixels to the right slaps from the left.
        Input.Press(140, 300);
        Run(0.1f);
        Input.Move(170, 300);
        Run(0.1f);
        Assert.Equal("slap_from_left", Clip);
        Input.Release();
        Run(1.1f);
        Assert.Equal("idle", Clip);
        Input.Press(340, 300);
        Run(0.1f);
        // From x 340, 10 pixels to the left is too little, and 30 slaps from the right.
        Input.Move(330, 300);
        Run(0.1f);
        Assert.Equal("idle", Clip);
        Input.Move(310, 300);
        Run(0.1f);
        Assert.Equal("slap_from_right", Clip);
        Input.Release();
        Run(1.1f);
        Assert.Equal("0", State);
    }

    [Fact]
    public void RagdollIsDraggedThenStandsUpThreeSecondsAfterRelease()
    {
        Zombie z = Start();
        Rigidbody body = GameObject.Find("RagdollActivator").GetComponent<Rigidbody>();
        // A press at (240, 450) enters Ragdoll: animation off, the RagdollActivator body not
        // kinematic and held by the dummy's joint, the first tool hidden.
        Input.Press(240, 450);
        Run(0.1f);
        Assert.Equal("Ragdoll", State);
        Assert.False(z.animation.enabled);
        Assert.False(body.isKinematic);
        Assert.Same(body, z.dummy.GetComponent<SpringJoint>().connectedBody);
        Assert.False(z.Tools[0].activeInHierarchy);
        Input.Move(300, 500);
        Run(0.1f);
        Assert.Equal((300f, 500f), (z.dummy.position.x, z.dummy.position.y));
        Input.Release();
        // Still Ragdoll 2.9 s after release, with the dummy off; 0.2 s later, past 3 s, idle
        // returns with everything restored.
        Run(2.9f);
        Assert.Equal("Ragdoll", State);
        Assert.False(z.dummy.gameObject.activeInHierarchy);
        Run(0.2f);
        Assert.Equal("0", State);
        Assert.True(z.Tools[0].activeInHierarchy && z.animation.enabled && body.isKinematic);
    }

    [Fact]
    public void MenuButtonsStartTheirStateFromIdleAndLogIt()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Start();
        Click("Sleep");
        Assert.Equal("Sleep", State);
        Assert.Contains("Flurry: Button Name=Sleep", output.ToString());
        Click("MoreGames");
        Assert.Contains("Chartboost: show more apps\nChartboost: cache more apps", output.ToString());
    }

    [Fact]
    public void ButtonControllerRules()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Zombie z = Start();
        Click("Angry");
        Assert.Equal("Angry", State);
        // Angry starts from idle but logs nothing, unlike Sleep.
        Assert.DoesNotContain("Flurry", output.ToString());
        Click("Sleep");
        // A click while another state runs is ignored.
        Assert.Equal("Angry", State);
        Run(2.1f);
        // With canDance false, Gangnam only raises the unlock alert: the state stays idle and
        // nothing is logged.
        Click("Gangnam");
        Assert.Equal("0", State);
        Assert.Contains("Alert: Unlock animations", output.ToString());
        Assert.DoesNotContain("Flurry", output.ToString());
        ButtonController sleep = GameObject.Find("Sleep").GetComponent<ButtonController>();
        // A button number of 0 or -1 starts nothing.
        foreach (int number in new[] { 0, -1 })
        {
            sleep.BasicStateNumber = number;
            Click("Sleep");
            Assert.Equal("0", State);
        }
        Assert.DoesNotContain("Flurry", output.ToString());
        Assert.DoesNotContain("Chartboost", output.ToString());
    }

    [Fact]
    public void SleepLoopsUntilTouched()
    {
        Start();
        Click("Sleep");
        // By 1.6 s the sleep is looping, and by 3.1 s one snore has played as a one-shot.
        Run(1.6f);
        Assert.Equal("sleep_loop", Clip);
        Run(1.5f);
        Assert.Equal(new[] { "snore" }, Source.OneShots);
        // Any tap wakes it: the end clip starts and the music source stops.
        Input.Press(100, 100);
        Run(0.1f);
        Assert.Equal("sleep_end", Clip);
        Assert.False(Source.isPlaying);
        Input.Release();
        Run(1.6f);
        Assert.Equal("0", State);
        Assert.Equal("idle", Clip);
    }

    static string Record(float seconds)
    {
        Click("Record");
        Run(seconds);
        Click("StopRecord");
        return MusicController.Instance.SoundFileName;
    }

    [Fact]
    public void RecordingListensThenSavesTheFile()
    {
        Start();
        Click("Record");
        Run(1.1f);
        Assert.Equal("Record", State);
        Assert.Equal("hearing_loop", Clip);
        Click("StopRecord");
        string file = MusicController.Instance.SoundFileName;
        Assert.Matches(@"/Sources/audioFile\d+\.wav$", file);
        // A 1.1 s take must give between 17500 and 17800 bytes.
        Assert.InRange(new FileInfo(file).Length, 17500, 17800);
        Run(0.1f);
        Assert.Equal("idle", Clip);
    }

    [Fact]
    public void PlaybackIsHigherAndResetsTheButtonsAtItsEnd()
    {
        Zombie z = Start();
        string file = Record(2f);
        Click("Play");
        // Play starts the recording at once, at pitch 1.4, with the clip named after the file.
        Assert.Equal((Path.GetFileName(file), 1.4f, true), (Source.clip.name, Source.pitch, Source.isPlaying));
        Run(0.1f);
        Assert.Equal(("Play", "talk"), (State, Clip));
        Assert.False(z.PlayButton.activeInHierarchy);
        Assert.True(z.StopButton.activeInHierarchy);
        // A 2 s take at pitch 1.4 lasts about 2 / 1.4 = 1.43 s, so by 1.5 s after Play the state
        // is idle and the buttons are swapped back.
        Run(1.4f);
        Assert.Equal("0", State);
        Assert.True(z.PlayButton.activeInHierarchy);
        Assert.False(z.StopButton.activeInHierarchy);
    }

    [Fact]
    public void RecordingErrors()
    {
        Zombie z = Start();
        MusicController music = MusicController.Instance;
        Click("StopRecord");
        Assert.Contains("StopRecord: not recording", music.Output);
        // Play with no file yet logs that it doesn't exist and leaves the state and buttons
        // unchanged.
        Click("Play");
        Run(0.1f);
        Assert.Contains("doesn't yet exist", music.Output);
        Assert.Equal("0", State);
        Assert.True(z.PlayButton.activeInHierarchy && !z.StopButton.activeInHierarchy);
        Record(1f);
        Run(0.1f);
        // Once Delete removes the take, Play logs a failure and the source stays silent.
        Click("Delete");
        Click("Play");
        Run(0.1f);
        Assert.Contains("Fail after record", music.Output);
        Assert.Equal("0", State);
        Assert.False(Source.isPlaying);
        Assert.True(z.PlayButton.activeInHierarchy && !z.StopButton.activeInHierarchy);
        // With the data folder gone, StopRecord fails with an error naming Sources, and the Record
        // state and the recording carry on.
        Directory.Delete(MusicController.GetDataPath(), true);
        Record(1f);
        Run(0.1f);
        Assert.Matches("StopRecord: .*Sources", music.Output);
        Assert.Equal("Record", State);
        Assert.True(music.IsRecording);
    }

    [Fact]
    public void StripSwapsTheLookThenRestoresIt()
    {
        Zombie z = Start();
        iPhoneGyroCam2 gyro = iPhoneGyroCam2.Instance;
        // Times add up from the click: at 0.1 s the strip clip, the second renderer pair and gyro
        // off; by 0.6 s the torn texture; by 2.0 s the camera button at -150; by 6.1 s all
        // restored; by 7.6 s the button at 0.
        Click("Strip");
        Run(0.1f);
        Assert.Equal(("strip", "0011", false), (Clip, Shown(z), gyro.enabled));
        Run(0.5f);
        Assert.Equal("skin_torn", z.ModelMR.sharedMaterial.mainTexture.name);
        Run(1.4f);
        Assert.Equal(-150f, z.CamButton.transform.localPosition.y);
        Run(4.1f);
        Assert.Equal(("0", "1100", true, "skin"), (State, Shown(z), gyro.enabled, z.ModelMR.sharedMaterial.mainTexture.name));
        Run(1.5f);
        Assert.Equal(0f, z.CamButton.transform.localPosition.y);
    }

    [Fact]
    public void AngryPlaysThenIdles()
    {
        Start();
        Click("Angry");
        Run(0.1f);
        Assert.Equal(("Angry", "angry"), (State, Clip));
        Run(2f);
        Assert.Equal(("0", "idle"), (State, Clip));
    }

    [Fact]
    public void MoonwalkIsPaidAndLikeStrip()
    {
        Zombie z = Start();
        // Set by hand; left false, a paid dance only raises the unlock alert, as
        // ButtonControllerRules shows.
        z.canDance = true;
        Click("Moonwalk");
        Run(0.1f);
        Assert.Equal(("moonwalk", "0011", false), (Clip, Shown(z), iPhoneGyroCam2.Instance.enabled));
        Run(5f);
        Assert.Equal(("0", "1100", true), (State, Shown(z), iPhoneGyroCam2.Instance.enabled));
    }

    [Fact]
    public void RickrollDancesToLoopedMusicUntilATap()
    {
        Zombie z = Start();
        z.canDance = true;
        Click("RickRoll");
        Run(5f);
        Assert.Equal(("dance", "0011", "dance", true, true), (Clip, Shown(z), Source.clip.name, Source.loop, Source.isPlaying));
        Input.Press(100, 100);
        Run(0.1f);
        Assert.Equal(("0", "1100", false), (State, Shown(z), Source.isPlaying));
    }

    [Fact]
    public void GangnamLoopsUntilATap()
    {
        Zombie z = Start();
        z.canDance = true;
        Click("Gangnam");
        Run(0.1f);
        Assert.Equal("gangnam_start", Clip);
        Run(2f);
        Assert.Equal(("gangnam_loop", "gangnam", true), (Clip, Source.clip.name, Source.loop));
        Input.Press(100, 100);
        Run(0.1f);
        Assert.Equal("gangnam_end", Clip);
        Assert.False(Source.isPlaying);
        Input.Release();
        Run(1.5f);
        Assert.Equal(("0", "idle"), (State, Clip));
    }

    [Fact]
    public void HarlemCrowdJoinsAfterTheLoops()
    {
        Zombie z = Start();
        z.canDance = true;
        Click("Harlem");
        Run(9.9f);
        // The current clip of each Animation under the spawned crowd, which has two.
        string Crowd() => string.Join(" ", GameObject.Find("Crowd(Clone)").GetComponentsInChildren<Animation>().Select(p => p.CurrentClip));
        // At 9.9 s after the click the crowd is still idle; by 10.1 s both dance.
        Assert.Equal(("harlem", "harlem_shake", true, "idle idle"), (Clip, Source.clip.name, Source.loop, Crowd()));
        Run(0.2f);
        Assert.Equal("harlem harlem", Crowd());
        Input.Press(100, 100);
        Run(0.1f);
        Assert.Null(GameObject.Find("Crowd(Clone)"));
        Assert.Equal("0", State);
        Assert.False(Source.isPlaying);
    }

    [Fact]
    public void MusicEffects()
    {
        Start();
        MusicController music = MusicController.Instance;
        music.PlayEffectByNameLooped("gangnam");
        Assert.Equal(("gangnam", true, true), (Source.clip.name, Source.loop, Source.isPlaying));
        music.StopPlaying();
        Assert.False(Source.isPlaying);
        Source.pitch = 1.4f;
        music.PlayEffectByName("dance");
        music.PlayEffect(3);
        // After the two one-shots the clip is still gangnam and no longer looped, and pitch is
        // back to 1; effect 3 is the snore.
        Assert.Equal(("gangnam", false, 1f), (Source.clip.name, Source.loop, Source.pitch));
        Assert.Equal(new[] { "dance", "snore" }, Source.OneShots);
        Run(2f);
        Assert.Equal(new[] { "dance" }, Source.OneShots);
    }

#pragma warning disable 612
    /// <summary>
    /// Warning 612, use of a member marked Obsolete, is silenced around this test.
    /// </summary>
    [Fact]
    public void SoundSetsPlayInTurn()
    {
        Start();
        AudioController sounds = GameObject.Find("Sounds").GetComponent<AudioController>();
        Click("SoundsButton");
        // The hello set plays hello1, moves to hello2 within 1.1 s and has stopped by 2.7 s, still
        // holding hello2 a second later.
        Assert.Equal("hello1", sounds.ASource.clip.name);
        Run(1.1f);
        Assert.Equal("hello2", sounds.ASource.clip.name);
        Run(1.6f);
        Assert.False(sounds.ASource.isPlaying);
        Run(1f);
        Assert.Equal("hello2", sounds.ASource.clip.name);
        // With Loop on the first set, the queue comes back round to hello1.
        sounds.GameSounds[0].Loop = true;
        sounds.PlayQueued("hello");
        Run(2.7f);
        Assert.Equal("hello1", sounds.ASource.clip.name);
        sounds.Stop();
        // A looped set with no clips plays nothing, even after 1.1 s.
        sounds.GameSounds.Add(new GameSound { Name = "silence", Loop = true });
        sounds.PlayQueued("silence");
        Run(1.1f);
        Assert.False(sounds.ASource.isPlaying);
        sounds.PlayRandom("hello");
        Assert.Contains(sounds.ASource.clip.name, new[] { "hello1", "hello2" });
        sounds.Play("hello");
        Assert.Equal("hello1", sounds.ASource.clip.name);
    }
#pragma warning restore 612

    [Fact]
    public void FieldOfViewFollowsTheBone()
    {
        Start();
        Assert.Equal(60f, Camera.main.fieldOfView);
        GameObject.Find("Bone").transform.position = new Vector3(0, 3, 0);
        Run(0.1f);
        Assert.Equal(90f, Camera.main.fieldOfView, 3);
    }

    [Fact]
    public void GyroTurnsTheCameraUnlessAStateHoldsIt()
    {
        Start();
        Input.gyro.rotationRate = new Vector3(0, 1, 0);
        // 1 radian per second for 30 frames of 1/30 s turns 1 radian, 57.2958 degrees, checked to
        // one decimal.
        Run(1f);
        Assert.Equal(57.3f, Camera.main.transform.eulerAngles.y, 1);
        Click("Strip");
        Run(1f);
        // After Strip, another second at the same rate does not reach 2 radians (114.6 degrees);
        // the yaw must be exactly this value.
        Assert.Equal(179.8082f, Camera.main.transform.eulerAngles.y);
    }

    [Fact]
    public void LogMessagesGoToAFreshLogFile()
    {
        Start();
        Debug.Log("hello log");
        string file = Path.Combine(Application.persistentDataPath, "MM_NDRD_0.log");
        Assert.Contains("hello log", File.ReadAllText(file));
        Assert.Contains("LogFile: MM_NDRD_0.log", Engine.Labels);
        Scene.Build();
        Debug.Log("logged before the logger's Start");
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "MM_NDRD_0.log"), "");
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "MM_NDRD_1.log"), "");
        // With MM_NDRD_0 and _1 already on disk, the new logger skips both names and writes to _2,
        // including a FOV line.
        Run(0.1f);
        Assert.Contains("LogFile: MM_NDRD_2.log", Engine.Labels);
        Assert.Contains("FOV", File.ReadAllText(Path.Combine(Application.persistentDataPath, "MM_NDRD_2.log")));
    }

    [Fact]
    public void MenuCarouselScalesAndSnapsWithinItsBounds()
    {
        Start();
        MenuItemResizer menu = GameObject.Find("Menu").GetComponent<MenuItemResizer>();
        Assert.Equal((0.8f, 0f), (menu.Elements[2].localScale.x, menu.Elements[2].localPosition.y));
        Assert.Equal(0.55f, menu.Elements[9].localScale.x);
        foreach ((float from, float to) in new[] { (-300f, -320f), (100f, -160f), (-1000f, -560f) })
        {
            menu.transform.localPosition = new Vector3(from, 0, 0);
            // Each start is released and given 2 s to settle: -300 snaps to -320, while 100 and
            // -1000 are pulled back to the ends, -160 and -560.
            Input.Release();
            Run(2f);
            Assert.Equal(to, menu.transform.localPosition.x);
        }
        Assert.Equal(0.8f, menu.Elements[7].localScale.x);
    }

    [Fact]
    public void LockOverlaysShowAndHide()
    {
        Start();
        ButtonController sleep = GameObject.Find("Sleep").GetComponent<ButtonController>();
        LockedButtonController harlem = GameObject.Find("Harlem").GetComponent<LockedButtonController>();
        // Sleep starts unlocked and Harlem locked; LockButton and Unlocking flip both overlays,
        // and UnlockButton and Locking flip them back.
        Assert.False(sleep.Lock.activeInHierarchy);
        Assert.True(harlem.Lock.activeInHierarchy);
        sleep.LockButton();
        harlem.Unlocking();
        Assert.True(sleep.Lock.activeInHierarchy);
        Assert.False(harlem.Lock.activeInHierarchy);
        sleep.UnlockButton();
        harlem.Locking();
        Assert.False(sleep.Lock.activeInHierarchy);
        Assert.True(harlem.Lock.activeInHierarchy);
    }

    [Fact]
    public void StatesWithoutANumberOrAName()
    {
        Zombie z = Start();
        Click("Sleep");
        z.ChangeState(8);
        Assert.IsType<StateIdle>(z.currentState);
        // Id 5 is named Strip, id 2 has no name and reads as its number, and -10 is MoreGames.
        Assert.Equal(("Strip", "2", "MoreGames"), (BasicState.ToString(5), BasicState.ToString(2), BasicState.ToString(-10)));
    }
}
