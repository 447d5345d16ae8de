/*
 * Builds the battle scene that Host registers as "Battle": a BattleController holding the battle
 * data from Assets, two fighters with their status bars, the tap area with its crowd, and the
 * BattleUI with its banner, winner and popup prefabs. Fighter builds one side at a time and ties
 * that fighter's events to its status bar. Animation gives the tap and damage-number prefabs a
 * timed end event. Last, the controller's Started, Finished and ResultReceived events are wired to
 * the UI.
 */
using EvneTec.ForgingFighters.Audio;
using EvneTec.ForgingFighters.Battle;
using EvneTec.ForgingFighters.Battle.Tap;
using EvneTec.ForgingFighters.Battle.UI;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Util;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.Example.Scenes
{
    /// <summary>
    /// The battle scene: two fighters on the stage with their status bars, the tap area and crowd,
    /// and the opening, knockout, winner and result sequence.
    /// </summary>
    internal static class BattleScene
    {
        public static void Build()
        {
            var battle = Ui.Go("Battle").AddComponent<BattleController>();
            battle.Data = Assets.Battle;
            // The lounge scene is referenced by its registered name.
            battle.Lounge = new SceneField("Lounge");
            FighterCreationScene.Background("battle", 2);

            var stage = Ui.Go("Stage");
            var canvas = Ui.Go("Canvas");
            // Player stands at x = -3 facing right and Opponent at x = 3 facing left; each front
            // sits 1.5 units toward the other, at -1.5 and 1.5.
            battle.Fighters = new[] { Fighter("Player", stage, canvas, -3f, 1f), Fighter("Opponent", stage, canvas, 3f, -1f) };

            var taps = battle.TapManager = Ui.Add<TapManager>("TapArea", canvas);
            taps.TapPrefab = Ui.Prefab("Tap").AddComponent<TapController>();
            taps.TapPrefab.Text = taps.TapPrefab.gameObject.AddComponent<TextMeshProUGUI>();
            // The tap prefab's Show animation ends by sending OnAnimationFinished.
            Animation(taps.TapPrefab.gameObject, "OnAnimationFinished");
            taps.Crowd = Ui.Add<Animator>("Crowd", canvas);
            taps.Phrases = new[] { "Go!", "Hit him!", "Come on!", "Knock him out!" };
            taps.TapsToCrowd = 5;

            var ui = Ui.Add<BattleUI>("BattleUI", canvas);
            ui.Controller = battle;
            ui.DynamicCanvas = Ui.Add<Canvas>("Dynamic", canvas);
            ui.FightPrefab = Banner("Fight", "FIGHT!");
            ui.KnockOutPrefab = Banner("KnockOut", "K.O.!");
            ui.WinnerLabelPrefab = Ui.Prefab("Winner").AddComponent<WinnerLabel>();
            // Set writes the Label, WinSound and LoseSound members by name.
            ui.WinnerLabelPrefab.Set("Label", Ui.Text("Label", ui.WinnerLabelPrefab.gameObject, "{0} wins!"));
            ui.WinnerLabelPrefab.Set("WinSound", Art.Clip("sfx/win"));
            ui.WinnerLabelPrefab.Set("LoseSound", Art.Clip("sfx/lose"));

            var result = ui.ResultPopupPrefab = LoungeScene.PopupPrefab<BattleResultPopup>("BattleResult", null);
            result.Title = Ui.Text("Title", result.gameObject);
            result.CoinsLabel = Ui.Text("Coins", result.gameObject);
            result.XPLabel = Ui.Text("XP", result.gameObject);
            result.ReputationLabel = Ui.Text("Reputation", result.gameObject);
            // Win title and win reputation share one green, and the lose title and lose reputation
            // share one red.
            result.WinTitleColor = result.WinReputationColor = new Color(0.2f, 0.8f, 0.2f);
            result.LoseTitleColor = result.LoseReputationColor = new Color(0.85f, 0.1f, 0.3f);
            Ui.Button("Continue", result.gameObject, result.Close, "Continue");

            var levelUp = ui.LevelUpPopupPrefab = LoungeScene.PopupPrefab<LevelUpPopup>("LevelUp", "Level up!");
            levelUp.LevelLabel = Ui.Text("Level", levelUp.gameObject);
            levelUp.PrizeLabel = Ui.Text("Prize", levelUp.gameObject);
            levelUp.GoldenCoinsLabel = Assets.ValueLabel("Gold", levelUp.gameObject);
            Ui.Button("OK", levelUp.gameObject, levelUp.Close, "OK");

            // Wired last, after all the prefab fields are set.
            battle.Started.AddListener(ui.OnBattleStarted);
            battle.Finished.AddListener(ui.OnBattleFinished);
            battle.ResultReceived.AddListener(ui.OnBattleResultReceived);
        }

        /// <summary>
        /// A fighter at its spot (its front is where the other one runs to), its voice, damage
        /// numbers and status bar.
        /// </summary>
        private static BattleFighterController Fighter(string name, GameObject stage, GameObject canvas, float x, float facing)
        {
            var spot = Ui.Go(name + "Spot", stage).transform;
            // The spot becomes DefaultPosition, and Front sits 1.5 units toward the center, since
            // facing is +1 or -1: Opponent has its spot at x = 3 and its front at x = 1.5.
            spot.position = new Vector3(x, 0, 0);
            var front = Ui.Go(name + "Front", stage).transform;
            front.position = new Vector3(x + facing * 1.5f, 0, 0);
            var fighter = Ui.Add<BattleFighterController>(name, stage);
            fighter.transform.position = spot.position;
            fighter.DefaultPosition = spot;
            fighter.Front = front;
            fighter.Animator = Ui.Add<FighterAnimator>("Character", fighter.gameObject);
            // Scaling x by facing mirrors the opponent's character, so the two face each other.
            fighter.Animator.transform.localScale = new Vector3(facing, 1, 1);
            var states = fighter.Animator.gameObject.AddComponent<Animator>();
            // The state machine starts in Idle, where the FighterIdleState behaviour runs.
            states.DefaultState = "Idle";
            states.AddBehaviour("Idle", ScriptableObject.CreateInstance<FighterIdleState>());
            fighter.Voice = fighter.gameObject.AddComponent<VoiceController>();
            // The voice plays through an AudioSource on the fighter object itself, which Host's
            // show lists as that object's voice.
            fighter.Voice.AudioSource = fighter.gameObject.AddComponent<AudioSource>();
            fighter.DamageController = Ui.Add<DamageController>("Damage", fighter.gameObject);
            fighter.DamageController.DamagePrefab = Ui.Prefab("DamageNumber").AddComponent<DamageUI>();
            fighter.DamageController.DamagePrefab.Text = Ui.Add<TextMeshPro>("Text", fighter.DamageController.DamagePrefab.gameObject);
            // Damage numbers end their Show animation with AnimationFinished.
            Animation(fighter.DamageController.DamagePrefab.gameObject, "AnimationFinished");

            var status = Ui.Add<FighterStatusUI>(name + "Status", canvas);
            status.Picture = Ui.Image("Picture", status.gameObject);
            status.NameField = Ui.Text("Name", status.gameObject);
            status.LifeBar = Ui.Add<PlayerHealthBar>("Health", status.gameObject);
            status.LifeBar.Fill = Ui.Image("Fill", status.LifeBar.gameObject, "ui/health_fill");
            var critical = Ui.Add<CriticalUI>("Critical", status.gameObject);
            critical.Animator = critical.gameObject.AddComponent<Animator>();
            // OnInit fills the status bar, and every HpChanged goes to both the health bar and the
            // critical indicator.
            fighter.OnInit.AddListener(status.Init);
            fighter.HpChanged.AddListener(status.LifeBar.SetValue);
            fighter.HpChanged.AddListener(critical.OnDamage);
            return fighter;
        }

        private static GameObject Banner(string name, string text)
        {
            var banner = Ui.Prefab(name);
            banner.AddComponent<TextMeshProUGUI>().text = text;
            return banner;
        }

        /// <summary>
        /// A one-second "Show" animation whose end event is sent to the object's components.
        /// </summary>
        private static void Animation(GameObject go, string endEvent)
        {
            var animator = go.AddComponent<Animator>();
            animator.DefaultState = "Show";
            // The event fires 1 second into Show, at its end.
            animator.AddEvent("Show", 1f, endEvent);
        }
    }
}
