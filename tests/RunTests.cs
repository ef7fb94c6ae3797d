/*
 * Checks a single run of the hero: attacks, jumps, hits, death, power-ups, pickups, obstacles,
 * effects and the pet. Each test drives the game through the inherited helpers. StartRun begins a
 * run, Key presses a key, Engine.Run advances time and Saw looks for a logged fx, audio or anim
 * line. It then asserts on the hero's AnimController, GameData counters and the spawn, effect and
 * pet singletons after a set span of time. Tests that register this class with PropManager collect
 * prop notices in mNotices, and StandingRun plus Spawn place pooled items at fixed offsets from a
 * hero that does not move.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static EnumDataDef.AnimState;

/// <summary>
/// The hero, its power-ups, items, effects and the pet during a run.
/// </summary>
public class RunTests : GameTest, IProp
{
    /// <summary>
    /// Holds the ID of each notice in arrival order. It is filled only in tests that call
    /// RegisterNotify(this), and some tests compare the whole list, so an extra or repeated notice
    /// fails them.
    /// </summary>
    readonly List<int> mNotices = new List<int>();

    /// <summary>
    /// The IProp callback keeps only the ID, so assertions compare plain ID lists.
    /// </summary>
    public void PropDetailInfo(PropTotalInfo val) => mNotices.Add(val.ID);

    /// <summary>
    /// This is read fresh on every access, so a test that checks movement copies x into a local
    /// before Engine.Run and compares afterwards.
    /// </summary>
    static Vector3 HeroPosition => GameData.Instance.Player.position;

    /// <summary>Places a pooled item relative to the hero.</summary>
    static Transform Spawn(string item, float dx, float dy = 1)
    {
        Transform t = SpawnManager.Instance.SpawnItem("Test", item, 1);
        // The offset is taken from where the hero stands at spawn time. For example,
        // Spawn("10001", 0, 0.5f) puts the item 0.5 units above the hero, and dy defaults to one
        // unit.
        t.position = HeroPosition + new Vector3(dx, dy, 0);
        return t;
    }

    /// <summary>A run whose hero stands still while time and triggers go on.</summary>
    static ZhuzhuXia StandingRun()
    {
        ZhuzhuXia hero = StartRun();
        // IsPlaying is cleared after StartRun, so an item placed at an offset stays at that offset
        // from the hero. The spring test sets IsPlaying back to true when it needs motion.
        GameData.Instance.IsPlaying = false;
        return hero;
    }

    [Fact]
    public void AttackComboWrapsAfterTheGroundAttackCount()
    {
        AnimBaseController c = StartRun().AnimController;
        Key(KeyCode.Q);
        Assert.Equal(Attack1, c.CurAnimState);
        Assert.True(Saw("[fx] 40001 play") && Saw("[audio] play role_attack1") && Saw("[anim] Body trigger Attack1Trigger"));
        // A second Q right away does not advance the combo: GroundAtkCount stays 1 until 0.35 s
        // have passed.
        Key(KeyCode.Q);
        Assert.Equal(1, c.GroundAtkCount);
        Engine.Run(0.35f);
        Key(KeyCode.Q);
        Assert.Equal(Attack2, c.CurAnimState);
        Engine.Run(0.35f);
        Key(KeyCode.Q);
        Assert.Equal(Attack3, c.CurAnimState);
        Assert.True(Saw("[fx] 40004 play") && Saw("[audio] play role_attack3"));
        // After 0.6 s with no input the state falls back to Normal, and the next Q starts again at
        // Attack1 with a count of 1.
        Engine.Run(0.6f);
        Assert.Equal(Normal, c.CurAnimState);
        Key(KeyCode.Q);
        Assert.Equal(Attack1, c.CurAnimState);
        Assert.Equal(1, c.GroundAtkCount);
    }

    [Fact]
    public void AttackIsRefusedWhenBlockedAndLimitedInTheAir()
    {
        ZhuzhuXia hero = StartRun();
        AnimBaseController c = hero.AnimController;
        // While state flag 5 is set, Q is ignored and the ground count stays 0.
        c.AnimStateAdd(5);
        Key(KeyCode.Q);
        Assert.Equal(0, c.GroundAtkCount);
        c.AnimStateMin(5);
        // An attack is also refused while IsWin is set. The flag is cleared again so that it does
        // not block the later steps.
        GameData.Instance.IsWin = true;
        Key(KeyCode.Q);
        GameData.Instance.IsWin = false;
        // While GoPath is moving the hero, Q is refused as well: after 0.2 s the count is still 0.
        c.GoPath(new[] { HeroPosition + Vector3.right }, 0.1f);
        Key(KeyCode.Q);
        Engine.Run(0.2f);
        Assert.Equal(0, c.GroundAtkCount);

        // In the air, Q counts as a jump attack (JumpAtkCount 1). After 0.7 s the next Q raises
        // the ground count, but the state is not Attack1.
        Key(KeyCode.UpArrow);
        Key(KeyCode.Q);
        Assert.Equal(1, c.JumpAtkCount);
        Engine.Run(0.7f);
        Key(KeyCode.Q);
        Assert.Equal(1, c.GroundAtkCount);
        Assert.NotEqual(Attack1, c.CurAnimState);
    }

    [Fact]
    public void BiggerTimeScalesTheAttackEffectOnce()
    {
        ZhuzhuXia hero = StartRun();
        hero.biggerTime = 5;
        Key(KeyCode.Q);
        Transform effect = hero.AnimController.AtkEffectList[0];
        // With biggerTime set, the first attack effect is spawned at scale 2.
        Assert.Equal(2f, effect.localScale.x, 3);
        MonoSingleton<EffectManager>.Instance.SetBiggerEffect(effect, 2);
        // Applying SetBiggerEffect to an effect that is already enlarged does not stack: the scale
        // stays 2, not 4. RecoverBigger returns it to 1, and after that it can be enlarged again.
        Assert.Equal(2f, effect.localScale.x, 3);
        MonoSingleton<EffectManager>.Instance.RecoverBigger(effect);
        Assert.Equal(1f, effect.localScale.x, 3);
        MonoSingleton<EffectManager>.Instance.SetBiggerEffect(effect, 2);
        Assert.Equal(2f, effect.localScale.x, 3);
    }

    [Fact]
    public void JumpTwiceThenLandAndJumpAgain()
    {
        AnimBaseController c = StartRun().AnimController;
        Key(KeyCode.UpArrow);
        Assert.Equal(1, c.JumpCount);
        Assert.Equal(1, GameData.Instance.SingleJumprNum);
        Assert.True(Saw("[audio] play role_jump") && Saw("[anim] Body trigger Jump1Trigger"));
        // The first jump raises task 52201 and sets the score to 2. The second jump plays fx 40003
        // and raises task 52202.
        Assert.Equal(1, Player.TaskCount[52201]);
        Assert.Equal(2, GameData.Instance.Score);
        Key(KeyCode.UpArrow);
        Assert.Equal(2, c.JumpCount);
        Assert.True(Saw("[fx] 40003 play"));
        Assert.Equal(1, Player.TaskCount[52202]);
        // A third press with both jumps used leaves JumpCount at 2, and the score stands at 6
        // after the three presses.
        Key(KeyCode.UpArrow);
        Assert.Equal(2, c.JumpCount);
        Assert.Equal(6, GameData.Instance.Score);
        Assert.True(HeroPosition.y > 0.2f);
        // After 2 s the hero is back at y 0 and JumpCount is 0, so the next press counts as a
        // first jump again.
        Engine.Run(2f);
        Assert.Equal(0, c.JumpCount);
        Assert.Equal(0f, HeroPosition.y, 3);
        Key(KeyCode.UpArrow);
        Assert.Equal(1, c.JumpCount);
    }

    [Fact]
    public void HitCostsHpFlashesAndGivesInvincibility()
    {
        ZhuzhuXia hero = StartRun();
        Material skin = hero.GetComponentInChildren<SkinnedMeshRenderer>().material;
        hero.AnimController.TouchObstacle(true, 1);
        Assert.Equal(2, GameData.Instance.CurHp);
        Assert.Equal(Behit, hero.AnimController.CurAnimState);
        Assert.Equal(1.5f, hero.InvincibleTime, 3);
        Assert.True(Saw("[audio] play role_behit") && Saw("[fx] 10003 play"));
        // The skin flashes while the hero is invincible: red on the hit, white 0.12 s later, and
        // red again 0.1 s after that.
        Assert.Equal(Color.red, skin.GetColor("_Color"));
        Engine.Run(0.12f);
        Assert.Equal(Color.white, skin.GetColor("_Color"));
        Engine.Run(0.1f);
        Assert.Equal(Color.red, skin.GetColor("_Color"));

        // A second hit inside the 1.5 s of invincibility costs no HP.
        hero.AnimController.TouchObstacle(true, 1);
        Assert.Equal(2, GameData.Instance.CurHp);
        Engine.Run(1.5f);
        Assert.Equal(Color.white, skin.GetColor("_Color"));
        // Once invincibility has run out, the shield takes the next hit and is used up. A hit of 2
        // from 2 HP then ends the run.
        hero.AnimController.IsShield = true;
        hero.AnimController.TouchObstacle(true, 1);
        Assert.Equal(2, GameData.Instance.CurHp);
        Assert.False(hero.AnimController.IsShield);
        hero.AnimController.TouchObstacle(true, 2);
        Assert.True(GameData.Instance.IsLose);
    }

    [Fact]
    public void DeathOnceThenRebornAndWin()
    {
        // The listener is registered before the run starts so that the notice sent after death is
        // captured.
        PropManager.Instance.RegisterNotify(this);
        ZhuzhuXia hero = StartRun();
        GameData.Instance.MinusHp(3);
        Assert.True(GameData.Instance.IsLose);
        Assert.True(Saw("[anim] Body trigger LoseTrigger") && Saw("[audio] play role_lose"));
        hero.AnimController.CreateDeadItems();
        Engine.Run(3.1f);
        // After CreateDeadItems and 3.1 s, exactly one notice has arrived, 3021.
        Assert.Equal(new List<int> { 3021 }, mNotices);

        // Reborn clears IsLose and the hero moves forward again. Win then stops him: x stays the
        // same over 0.5 s.
        hero.Reborn();
        Assert.False(GameData.Instance.IsLose);
        float x = HeroPosition.x;
        Engine.Run(0.5f);
        Assert.True(HeroPosition.x > x);

        hero.Win();
        Assert.True(Saw("[anim] Body trigger WinTrigger") && Saw("[fx] 10002 play"));
        x = HeroPosition.x;
        Engine.Run(0.5f);
        Assert.Equal(x, HeroPosition.x);
    }

    [Fact]
    public void PowerUpsRunForTheirTimeThenUndo()
    {
        ZhuzhuXia hero = StartRun();
        Transform magnet = hero.transform.Find("MagnetBox");
        hero.Magnet(10005);
        Assert.True(magnet.gameObject.activeSelf && hero.AnimController.AnimStateCheck(10));
        Assert.True(Saw("[audio] play item_magnet") && Saw("[fx] 40013 play"));
        Assert.Equal(1, GameData.Instance.MagnetUseNum);

        // D starts a dash: the fly magnet box turns on, flag 5 is set and invincibility runs for
        // just under 5 s or more.
        Key(KeyCode.D);
        Transform fly = hero.transform.Find("FlyMagnetBox");
        Assert.True(fly.gameObject.activeSelf && hero.AnimController.AnimStateCheck(5));
        Assert.Equal(Dash, hero.AnimController.CurAnimState);
        Assert.True(hero.InvincibleTime > 4.9f);
        hero.MagicWand(10007);
        Transform wand = hero.transform.Find("MagicWandBox");
        // The wand box's sphere collider has a radius of 6.
        Assert.Equal(6f, wand.GetComponent<SphereCollider>().radius);

        // The three timers end in stages. The dash is over by 5.2 s, the wand by 6.2 s and the
        // magnet by 8.2 s, and the magnet's loop sound is stopped.
        Engine.Run(5.2f);
        Assert.False(fly.gameObject.activeSelf || hero.AnimController.AnimStateCheck(5));
        Assert.True(Saw("[anim] Body trigger DeDashTrigger"));
        Engine.Run(1f);
        Assert.False(wand.gameObject.activeSelf || hero.AnimController.AnimStateCheck(12));
        Engine.Run(2f);
        Assert.False(magnet.gameObject.activeSelf || hero.AnimController.AnimStateCheck(10));
        Assert.True(Saw("[audio] stop item_magnet"));

        // TimeDash(2000) has ended by 2.1 s.
        hero.TimeDash(2000);
        Engine.Run(2.1f);
        Assert.False(hero.AnimController.AnimStateCheck(5));
    }

    [Fact]
    public void ARestartedRunCarriesNothingFromTheLastOne()
    {
        ZhuzhuXia hero = StartRun();
        hero.Magnet(10005);
        Key(KeyCode.D);
        Show<PausePanel>();
        Click("PausePanel/InfoList/RestartBtn");
        Engine.Run(1f);
        // The log is cleared after the restart has settled, so the 7 s check sees only the new
        // run. The old run's magnet and dash timers must not fire into it, and the new role must
        // carry exactly one Attack1FSM.
        Engine.Lines.Clear();
        Engine.Run(7f);
        Assert.False(Saw("[anim] Body trigger DeDashTrigger") || Saw("[audio] stop item_magnet"));
        Assert.False(AudioManager.Instance.IsAudioPlaying("item_magnet"));
        Assert.Single(RoleService.Instance.GetRunningRole().GetComponentsInChildren<Attack1FSM>());
    }

    [Fact]
    public void FixedStepCountsDownLiftsAndHoldsTheHero()
    {
        ZhuzhuXia hero = StartRun();
        hero.InvincibleTime = 1;
        Engine.Run(0.5f);
        // Invincibility counts down with time: 1 minus 0.5 s lands between 0.45 and 0.55.
        Assert.InRange(hero.InvincibleTime, 0.45f, 0.55f);
        hero.transform.localPosition = new Vector3(1, 1, 1);
        GameObject ground = new GameObject("Ground", typeof(BoxCollider));
        ground.layer = 13;
        ground.GetComponent<BoxCollider>().size = new Vector3(1000, 0.02f, 10);
        ground.transform.position = new Vector3(HeroPosition.x, 2, 0);
        Engine.Run(0.1f);
        // The hero's local offset of (1,1,1) is put back to zero, and the layer-13 ground at y 2
        // lifts him to between 1.7 and 2.05.
        Assert.Equal(Vector3.zero, hero.transform.localPosition);
        Assert.InRange(HeroPosition.y, 1.7f, 2.05f);
    }

    [Fact]
    public void PickupsAreCollectedByTheItemBox()
    {
        StandingRun();
        Transform coin = Spawn("10001", 0, 0.5f);
        Engine.Run(0.1f);
        // The standing hero picks up the item 0.5 units above him within 0.1 s, which sets the
        // score to 10.
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(10, GameData.Instance.Score);
        Spawn("10019", 0, 0.5f);
        Engine.Run(0.1f);
        Assert.True(Saw("[fx] 40015 play"));
    }

    [Fact]
    public void BellRewardsOncePullsItemsAndDespawns()
    {
        StandingRun();
        SectionDetail section = SectionDetailsCache.Instance.GetDetails(null);
        // The section from GetDetails(null) is marked initialised so that the bell can record its
        // pDeactivity entry.
        section.pIsInit = true;
        Transform bell = Spawn("10016", 0, 0.5f);
        Transform coin = Spawn("10001", 6, 3);
        Engine.Run(0.1f);
        Assert.False(bell.gameObject.activeSelf);
        Assert.True(Saw("[fx] 40007 play") && Saw("[audio] play item_bell"));
        Engine.Run(1f);
        // Within 1 s the bell pulls in the item placed 6 units ahead and 3 up. The score reaches
        // 30, the voice index moves to 1 and pDeactivity holds 0.
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(30, GameData.Instance.Score);
        Assert.Equal(1, GameData.Instance.ItemVoiceIndex);
        Assert.Equal(new List<int> { 0 }, section.pDeactivity);
        Transform check = Object.FindObjectOfType<BellCheck>().transform;
        // The BellCheck the bell leaves behind has a radius of 8 and is switched off by about 8.6
        // s after the spawn.
        Assert.Equal(8f, check.GetComponent<SphereCollider>().radius);
        Engine.Run(7.5f);
        Assert.False(check.gameObject.activeSelf);
    }

    [Fact]
    public void MagnetsPullPropsButNeverTheReviveMagnet()
    {
        ZhuzhuXia hero = StandingRun();
        // The dash magnet collects an item 4 units ahead within 1 s.
        Key(KeyCode.D);
        Transform coin = Spawn("10001", 4);
        Transform reviveMagnet = Spawn("10018", 4, -1);
        Engine.Run(1f);
        Assert.False(coin.gameObject.activeSelf);
        hero.DeDash();
        hero.Magnet(10005);
        SphereCollider outer = hero.transform.Find("MagnetBox").GetComponent<SphereCollider>();
        // With the outer MagnetBox collider turned off, an item 1.5 units ahead is still taken.
        // With the collider back on, an item 4 units ahead is taken. Item 10018 is never pulled in
        // at any point.
        outer.enabled = false;
        coin = Spawn("10002", 1.5f);
        Engine.Run(1f);
        Assert.False(coin.gameObject.activeSelf);
        outer.enabled = true;
        coin = Spawn("10003", 4);
        Engine.Run(1f);
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(reviveMagnet.gameObject.activeSelf);
    }

    [Fact]
    public void ConversionTurnsCoinsIntoGoldInTheSameSection()
    {
        StandingRun();
        Spawn("ConversionBox", 50);
        Transform old = Spawn("10002", 50);
        SectionDetail section = new SectionDetail();
        PropsBase prop = old.GetComponent<PropsBase>();
        prop.SetParentSection(section);
        // The old item is linked to a section both ways before the conversion runs.
        section.AddItem(prop);
        Spawn("10005", 50, 0);
        Engine.Run(0.1f);
        Assert.False(old.gameObject.activeSelf);
        // The old item is replaced by exactly one item, id 10001, placed at the old position and
        // in the same section.
        ItemBase gold = Assert.Single(section.pItems);
        Assert.Equal(10001, gold.id);
        Assert.Equal(old.position, gold.transform.position);
        Assert.Equal(section, gold.pParentSection);
        // The old object goes back to the pool (the next spawn hands back the same Transform) and
        // its parent section is cleared.
        Assert.Same(old, Spawn("10002", 60));
        Assert.Null(prop.pParentSection);
    }

    [Fact]
    public void FireBoxBurnsItems()
    {
        StandingRun();
        Spawn("FireBox", 50);
        Transform coin = Spawn("10001", 50);
        Engine.Run(0.1f);
        // An item next to FireBox is switched off within 0.1 s and fx 40019 plays.
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(Saw("[fx] 40019 play"));
    }

    [Fact]
    public void WandHitsObstacles()
    {
        ZhuzhuXia hero = StandingRun();
        hero.MagicWand(10007);
        Spawn("10015", 4);
        Engine.Run(0.1f);
        // An obstacle 4 units ahead falls inside the wand's range and counts as one kill.
        Assert.Equal(1, GameData.Instance.KillObstacle);
        Assert.True(Saw("[audio] play action_behit_rock"));
    }

    [Fact]
    public void WoodenBoxIsSolidBreaksOrHoldsTheRun()
    {
        PropManager.Instance.RegisterNotify(this);
        // DailyNum lists 52105, which the last step expects to see counted in TaskCount.
        Player.DailyNum = new List<int> { 52105 };
        ZhuzhuXia hero = StandingRun();
        hero.AnimController.CurAnimState = Drop1;
        Transform box = Spawn("10012", 0, 0.5f);
        Engine.Run(0.05f);
        // While the hero is in Drop1, box 10012 stays solid rather than acting as a trigger.
        Assert.False(box.GetComponent<BoxCollider>().isTrigger);
        SpawnManager.Instance.DespawnItem(box);

        hero.AnimController.CurAnimState = Normal;
        box = Spawn("10013", 0, 0.5f);
        Engine.Run(0.05f);
        // Touching box 10013 sets StuckState to 1. Moving the box 50 units up clears it, so being
        // stuck lasts only as long as the contact.
        Assert.Equal(1, GameData.Instance.StuckState);
        box.position += new Vector3(0, 50, 0);
        Engine.Run(0.05f);
        Assert.Equal(0, GameData.Instance.StuckState);
        SpawnManager.Instance.DespawnItem(box);

        // With invincibility on, box 10014 breaks. This plays the wood sound and fx, sends notice
        // 1008, raises task 52105 and leaves the score at 80 after 1 s.
        hero.InvincibleTime = 5;
        box = Spawn("10014", 0, 0.5f);
        Engine.Run(0.05f);
        Assert.False(box.gameObject.activeSelf);
        Assert.True(Saw("[audio] play action_behit_wood") && Saw("[fx] 40014 play"));
        Assert.Contains(1008, mNotices);
        Assert.Equal(1, Player.TaskCount[52105]);
        Engine.Run(1f);
        Assert.Equal(80, GameData.Instance.Score);
    }

    [Fact]
    public void WoodenBoxHoldsTheRunnerUntilHeJumpsOver()
    {
        StartRun();
        Transform box = Spawn("10013", 1.3f, 0.5f);
        Engine.Run(0.1f);
        float x = HeroPosition.x;
        Engine.Run(0.5f);
        // A box 1.3 units ahead stops the running hero: x stays the same and StuckState is 1.
        Assert.Equal(x, HeroPosition.x);
        Assert.Equal(1, GameData.Instance.StuckState);
        Key(KeyCode.UpArrow);
        // Jumping carries him past the box by more than 2 units. StuckState is cleared and the box
        // is left intact.
        Engine.Run(1.5f);
        Assert.Equal(0, GameData.Instance.StuckState);
        Assert.True(HeroPosition.x > box.position.x + 2 && box.gameObject.activeSelf);
    }

    [Fact]
    public void SpringCarriesTheHeroAlongItsPointsOnce()
    {
        StandingRun();
        Transform spring = Spawn("Spring", 0, 0.5f);
        // Play is turned back on so that the hero can be carried.
        GameData.Instance.IsPlaying = true;
        Engine.Run(0.05f);
        AnimBaseController c = RoleService.Instance.GetRunningRole().AnimController;
        Assert.True(c.isGotoTarget);
        Assert.True(Saw("[audio] play item_tancuan") && Saw("[anim] Spring play") && Saw("[fx] 40070 play"));
        // The spring's collider is off while it carries the hero, so it fires once. After 1 s the
        // hero's x matches point P3 when rounded to whole units.
        Assert.False(spring.GetComponent<BoxCollider>().enabled);
        Engine.Run(1f);
        Assert.False(c.isGotoTarget);
        Assert.Equal(spring.Find("P3").position.x, HeroPosition.x, 0);
        // Reset turns the collider back on and stops the spring animation.
        spring.GetComponent<GoToTargetTriggerPoint>().Reset();
        Assert.True(spring.GetComponent<BoxCollider>().enabled);
        Assert.False(spring.Find("Spring").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void EffectsPlayRecycleAndStop()
    {
        EffectManager effects = MonoSingleton<EffectManager>.Instance;
        // The effect pool holds one child for each field of EffectNameDef.
        Assert.Equal(typeof(EffectNameDef).GetFields().Length, MonoSingleton<PoolsManager>.Instance.GetPoolByName("EffectPool").transform.childCount);
        Transform parent = new GameObject("Target").transform;
        Transform once = effects.PlayEffect(parent, "40007");
        Transform loop = effects.PlayEffect(new Vector3(5, 0, 0), "40013", true);
        Assert.Equal(parent, once.parent);
        Assert.Equal(5f, loop.position.x);
        // The one-shot effect is off after 1.1 s, while the looping one stays on until StopEffect.
        // A second play of 40007 reuses the same instance, and an unknown name gives null.
        Engine.Run(1.1f);
        Assert.False(once.gameObject.activeSelf);
        Assert.True(loop.gameObject.activeSelf);
        effects.StopEffect(loop);
        Assert.False(loop.gameObject.activeSelf);
        Assert.Equal(once, effects.PlayEffect(parent, "40007"));
        Assert.Null(effects.PlayEffect(parent, "49999"));
    }

    [Fact]
    public void PetFollowsTheHeroAndSwitchesStates()
    {
        StartRun();
        Pet pet = PetService.Instance.GetRunningPet();
        Engine.Run(1f);
        // After 1 s the pet trails within 3 units behind the hero, at a height of about 1.96.
        Assert.InRange(pet.transform.position.x, HeroPosition.x - 3f, HeroPosition.x);
        Assert.Equal(1.96f, pet.transform.position.y, 1);
        Animator animator = pet.GetComponent<Animator>();
        pet.Show();
        Assert.True(animator.IsTriggerSet("ShowTrigger"));
        // Eat replaces the pending Show trigger with EatTrigger.
        pet.Eat();
        Assert.False(animator.IsTriggerSet("ShowTrigger"));
        Assert.True(animator.IsTriggerSet("EatTrigger"));
        pet.Stand();
        pet.Fly();
        Assert.True(Saw("[anim] 50002 trigger FlyTrigger"));
        // While IsGotoTarget is set and play is stopped, the pet follows the hero's 10-unit lift
        // to a height between 8 and 13.
        pet.IsGotoTarget = true;
        GameData.Instance.IsPlaying = false;
        GameData.Instance.Player.position += new Vector3(0, 10, 0);
        Engine.Run(1f);
        Assert.InRange(pet.transform.position.y, 8f, 13f);
        PetService.Instance.ClearAllPets();
        Assert.False(pet.gameObject.activeSelf);
    }
}
