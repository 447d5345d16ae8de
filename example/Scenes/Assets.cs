/*
 * Builds in code the data assets and prefabs that the scenes use, keeping them in static fields
 * that the scene builders read. Create fills every field, replacing what an earlier call made, and
 * has to run before a scene is built; Host.Start calls it before loading the first scene.
 * Character skeletons get slots with placeholder attachments and timed animations, BattleActions
 * maps each ActionID to an action with its sounds, and Popups makes the info popup and the
 * tooltips. They are assembled from the smaller prefab helpers that follow, some of which the
 * scenes also call.
 */
using System;
using System.Collections.Generic;
using EvneTec.ForgingFighters.Audio;
using EvneTec.ForgingFighters.Battle;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Character.Appearance;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Store;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.UI.Popup;
using EvneTec.Infra.UI.Tooltip;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;

namespace EvneTec.ForgingFighters.Example.Scenes
{
    /// <summary>
    /// The project's assets that the scenes reference: data assets and the prefabs that outlive
    /// scenes (characters, popups and tooltips of the kept objects). Made once per start.
    /// </summary>
    internal static class Assets
    {
        /// <summary>
        /// Set only by Create and Popups; each call replaces all nine fields with new instances.
        /// </summary>
        public static CustomizationData Customization;
        public static CharacterModel[] Characters;
        public static LocalOptions Options;
        public static StoreManager Store;
        public static BattleData Battle;
        public static InfoPopup InfoPopup;
        public static Tooltip Tooltip;
        public static ItemTooltip ItemTooltip;
        public static EquipmentTooltip EquipmentTooltip;

        /// <summary>
        /// Each skeleton gets every one of these animations, with its length in seconds.
        /// </summary>
        private static readonly (string Name, float Seconds)[] Animations =
        {
            ("attack", 0.8f), ("base", 0.5f), ("base_idle", 1f), ("defeat", 1f), ("dodge", 0.6f), ("idle", 1f),
            ("retreat", 0.6f), ("sprint", 0.6f), ("take_damage", 0.6f), ("victory", 1.5f),
        };

        /// <summary>
        /// Body slots whose placeholder is named skin_color; Host reads a region of that name as
        /// the skin tint rather than as a sprite.
        /// </summary>
        private static readonly string[] SkinSlots = { "head_skin", "torso_skin", "arm_left_skin", "arm_right_skin", "leg_left_skin", "leg_right_skin" };

        public static void Create()
        {
            Customization = ScriptableObject.CreateInstance<CustomizationData>();
            // One group per gender, male first, in the same order as the Characters array below.
            Customization.AppearanceItems = new[]
            {
                Parts<MaleHair, MaleEyes, MaleMouth>("male"),
                Parts<FemaleHair, FemaleEyes, FemaleMouth>("female"),
            };
            // Color32 channels are bytes from 0 to 255, with alpha fully opaque.
            Customization.SkinColors = new[]
            {
                new SkinColorData { ID = "skin_1", Color = new Color32(255, 224, 189, 255) },
                new SkinColorData { ID = "skin_2", Color = new Color32(198, 134, 66, 255) },
                new SkinColorData { ID = "skin_3", Color = new Color32(141, 85, 36, 255) },
            };
            Characters = new[] { Character("Male Character", "male"), Character("Female Character", "female") };

            Options = ScriptableObject.CreateInstance<LocalOptions>();
            Options.Music = new AudioMixer { name = "Music" };
            Options.SoundEffects = new AudioMixer { name = "Sound Effects" };

            Store = ScriptableObject.CreateInstance<StoreManager>();
            Store.Catalog = ScriptableObject.CreateInstance<ProductCatalog>();
            Store.Catalog.Products = new[]
            {
                new CatalogProduct { Id = "COINS_SMALL", Icon = Art.Sprite("shop/coins_small") },
                new CatalogProduct { Id = "COINS_LARGE", Icon = Art.Sprite("shop/coins_large") },
            };

            // BattleActions and Popups run last; Popups sets the remaining four fields.
            Battle = BattleActions();
            Popups();
        }

        private static AppearanceItemGroup Parts<THair, TEyes, TMouth>(string gender)
            where THair : Hair where TEyes : Eyes where TMouth : Mouth
        {
            // The three name arrays line up with the generated IDs: for i = 0 the items are hair_1
            // "Short", eyes_1 "Calm" and mouth_1 "Smile".
            string[] hairs = { "Short", "Mohawk", "Ponytail" }, eyes = { "Calm", "Fierce", "Sleepy" }, mouths = { "Smile", "Grin", "Frown" };
            var group = new AppearanceItemGroup { Hairs = new HairItemData[3], Eyes = new EyesItemData[3], Mouths = new MouthItemData[3] };
            for (var i = 0; i < 3; i++)
            {
                // Hair takes two slots, front and back; eyes and mouth take one each.
                group.Hairs[i] = new HairItemData { ID = "hair_" + (i + 1), Name = hairs[i], Item = Part<THair>(gender + "/hair_" + (i + 1), AppearanceSlot.HairA, AppearanceSlot.HairB) };
                group.Eyes[i] = new EyesItemData { ID = "eyes_" + (i + 1), Name = eyes[i], Item = Part<TEyes>(gender + "/eyes_" + (i + 1), AppearanceSlot.Eyes) };
                group.Mouths[i] = new MouthItemData { ID = "mouth_" + (i + 1), Name = mouths[i], Item = Part<TMouth>(gender + "/mouth_" + (i + 1), AppearanceSlot.Mouth) };
            }
            return group;
        }

        private static T Part<T>(string name, params AppearanceSlot[] slots) where T : AppearancePart
        {
            var part = ScriptableObject.CreateInstance<T>();
            part.name = name;
            // One attachment per slot, in the order given. HairA takes the "_front" sprite, HairB
            // the "_back" one and other slots the plain name, so "male/hair_1" yields
            // male/hair_1_front and male/hair_1_back.
            part.Attachments = Array.ConvertAll(slots, slot => new AppearanceAttachment
            {
                Sprite = Art.Sprite(slot == AppearanceSlot.HairA ? name + "_front" : slot == AppearanceSlot.HairB ? name + "_back" : name),
                Slot = slot,
            });
            return part;
        }

        /// <summary>
        /// A character prefab: its skeleton has the skin, appearance and equipment slots, each
        /// with its placeholder in the "template" skin, and the animations the game plays.
        /// </summary>
        private static CharacterModel Character(string name, string gender)
        {
            // The default skin is left empty; the placeholder attachments go into template.
            var data = new SkeletonData { Name = gender, DefaultSkin = new Skin("default") };
            var template = new Skin("template");
            // Adds a slot whose setup attachment is named placeholder, and puts a region of that
            // name into template that draws gender/slot: head_skin on the male skeleton uses
            // male/head_skin.
            void AddSlot(string slot, string placeholder)
            {
                var slotData = data.AddSlot(slot, placeholder);
                template.AddAttachment(slotData.Index, placeholder, new RegionAttachment(placeholder) { Sprite = Art.Sprite(gender + "/" + slot) });
            }
            // Slots are added, and so indexed, in this order: the six skin slots, then the
            // appearance slots, then the equipment ones.
            foreach (var slot in SkinSlots)
                AddSlot(slot, "skin_color");
            foreach (var slot in CustomizationData.AppearanceSlots.Values)
                AddSlot(slot, "type");
            foreach (var slot in CustomizationData.EquipmentSlots.Values)
                AddSlot(slot, "equipment");
            data.Skins.Add(template);
            foreach (var (animation, seconds) in Animations)
                data.Animations.Add(new Spine.Animation(animation, seconds));
            var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            asset.name = gender + " skeleton";
            asset.SkeletonData = data;

            // The prefab holds the skeleton renderer and the model that points at it, and carries
            // a per-gender material.
            var go = Ui.Prefab(name);
            var skeleton = go.AddComponent<SkeletonAnimation>();
            skeleton.skeletonDataAsset = asset;
            var model = go.AddComponent<CharacterModel>();
            model.Animation = skeleton;
            model.SourceMaterial = new Material { name = gender + " material" };
            return model;
        }

        /// <summary>
        /// Battle timings and one action per ActionID: sprint, retreat and damage ones where their
        /// classes fit, plain ones else.
        /// </summary>
        private static BattleData BattleActions()
        {
            // Each call makes a new BattleSounds asset. swing, hit and critical are built once, so
            // Attack and Counter share one asset, and so do the two damage actions.
            BattleSounds Sounds(params string[] clips)
            {
                var sounds = ScriptableObject.CreateInstance<BattleSounds>();
                sounds.Sounds = Art.Clips(clips);
                return sounds;
            }
            var swing = Sounds("sfx/swing_1", "sfx/swing_2");
            var hit = Sounds("sfx/punch_1", "sfx/punch_2");
            var critical = Sounds("sfx/critical_punch");
            // ReactionTime is 0.3 for Attack and Counter and -1 for every other action. Retreat,
            // Sprint and both damage actions use their subclasses, which carry the extra fields
            // set here, such as Sprint's AnimationDelay and the damage actions' Delay and
            // CriticalSounds.
            var actions = new Dictionary<ActionID, FighterAction>
            {
                [ActionID.Attack] = new FighterAction { ReactionTime = 0.3f, Duration = 0.8f, OrderInLayer = 1, AppendIdle = true, Sounds = swing },
                [ActionID.Counter] = new FighterAction { ReactionTime = 0.3f, Duration = 0.8f, OrderInLayer = 1, AppendIdle = true, Sounds = swing },
                [ActionID.Base] = new FighterAction { ReactionTime = -1, Duration = 0.5f },
                [ActionID.BaseIdle] = new FighterAction { ReactionTime = -1, Duration = 0.5f },
                [ActionID.Death] = new FighterAction { ReactionTime = -1, Duration = 1f },
                [ActionID.Dodge] = new FighterAction { ReactionTime = -1, Duration = 0.6f, AppendIdle = true, Sounds = Sounds("sfx/dodge") },
                [ActionID.Idle] = new FighterAction { ReactionTime = -1, Duration = 0.3f },
                [ActionID.Retreat] = new RetreatAction { ReactionTime = -1, Duration = 0.6f },
                [ActionID.Sprint] = new SprintAction { ReactionTime = -1, Duration = 0.6f, AnimationDelay = 0.1f, Sounds = Sounds("sfx/steps") },
                [ActionID.TakeDamage] = new DamageAction { ReactionTime = -1, Delay = 0.1f, Duration = 0.7f, AppendIdle = true, Sounds = hit, CriticalSounds = critical },
                [ActionID.TakeCounterDamage] = new DamageAction { ReactionTime = -1, Delay = 0.1f, Duration = 0.7f, AppendIdle = true, Sounds = hit, CriticalSounds = critical },
                [ActionID.Victory] = new FighterAction { ReactionTime = -1, Duration = 1.5f, Sounds = Sounds("sfx/cheer") },
            };
            // Copies each key into its action, so an action read from the dictionary knows its own
            // ActionID.
            foreach (var pair in actions)
                pair.Value.ID = pair.Key;
            var battle = ScriptableObject.CreateInstance<BattleData>();
            // Odin fills the read-only dictionary when it deserializes the asset.
            battle.Set("Actions", actions);
            return battle;
        }

        /// <summary>
        /// The popups and tooltips that the kept objects (Flipflop, GameUI) open.
        /// </summary>
        private static void Popups()
        {
            var info = Ui.Prefab("InfoPopup");
            // The OK button is wired to OnButton, and its label, found by LabelOf, becomes the
            // popup's ButtonLabel.
            InfoPopup = info.AddComponent<InfoPopup>();
            InfoPopup.TitleLabel = Ui.Text("Title", info, "Info");
            InfoPopup.MessageLabel = Ui.Text("Message", info);
            InfoPopup.ButtonLabel = LabelOf(Ui.Button("OK", info, InfoPopup.OnButton, "OK"));

            Tooltip = TooltipPrefab<Tooltip>("Tooltip");
            ItemTooltip = TooltipPrefab<ItemTooltip>("ItemTooltip");
            EquipmentTooltip = TooltipPrefab<EquipmentTooltip>("EquipmentTooltip");
            // Item and equipment tooltips share an icon, a Buttons container and buy and sell
            // price-button prefabs; only equipment tooltips also get equip and remove buttons.
            foreach (var tooltip in new[] { ItemTooltip, EquipmentTooltip })
            {
                tooltip.Icon = Ui.Image("Icon", tooltip.gameObject);
                tooltip.ButtonGroup = Ui.Go("Buttons", tooltip.gameObject).transform;
                tooltip.PurchaseButtonPrefab = PriceButton("BuyButton", "Buy");
                tooltip.SellButtonPrefab = PriceButton("SellButton", "Sell");
            }
            EquipmentTooltip.EquipButtonPrefab = LabelButton("EquipButton", "Equip");
            EquipmentTooltip.RemoveButtonPrefab = LabelButton("RemoveButton", "Remove");
        }

        /// <summary>
        /// A tooltip with its text and a close button (a tap on it closes it).
        /// </summary>
        public static T TooltipPrefab<T>(string name, string text = "") where T : Tooltip
        {
            // Content is set by name through Set, and the Close button calls the tooltip's own
            // Close.
            var go = Ui.Prefab(name);
            var tooltip = go.AddComponent<T>();
            tooltip.Set("Content", Ui.Text("Content", go, text));
            Ui.Button("Close", go, tooltip.Close);
            return tooltip;
        }

        public static PriceButton PriceButton(string name, string text)
        {
            // The button carries two texts: the fixed Label, and the Price child that shows the
            // amount with a currency icon.
            var button = Ui.Prefab(name).AddComponent<PriceButton>();
            Ui.Text("Label", button.gameObject, text);
            button.Label = PriceLabel("Price", button.gameObject);
            return button;
        }

        public static PriceLabel PriceLabel(string name, GameObject parent)
        {
            // The text object itself becomes the PriceLabel, and the TextMeshProUGUI on that same
            // object is set as its label. Both the silver and the golden coin sprites are given
            // for its Currency icon.
            var price = Ui.Text(name, parent).gameObject.AddComponent<PriceLabel>();
            price.Set("Label", price.GetComponent<TextMeshProUGUI>());
            price.Icon = Ui.Image("Currency", price.gameObject);
            price.SilverCoinSprite = Art.Sprite("icons/coin");
            price.GoldenCoinSprite = Art.Sprite("icons/gold");
            return price;
        }

        private static LabelButton LabelButton(string name, string text)
        {
            var button = Ui.Prefab(name).AddComponent<LabelButton>();
            button.Label = Ui.Text("Label", button.gameObject, text);
            return button;
        }

        public static TextMeshProUGUI LabelOf(Component button)
        {
            // Includes inactive children and searches the button's own object too, returning the
            // first TextMeshProUGUI found.
            return button.GetComponentInChildren<TextMeshProUGUI>(true);
        }

        public static ValueLabel ValueLabel(string name, GameObject parent, string format = "##,##0")
        {
            // The default format "##,##0" groups thousands and always shows at least one digit:
            // 12345 becomes "12,345" where the culture groups with commas, and 0 becomes "0".
            var label = Ui.Text(name, parent).gameObject.AddComponent<ValueLabel>();
            label.Set("Label", label.GetComponent<TextMeshProUGUI>());
            label.Format = format;
            return label;
        }
    }
}
