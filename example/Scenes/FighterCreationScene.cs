/*
 * Builds the fighter creation scene in code. It creates a background, then a preview holding two
 * character models, then one "FighterCreation" object whose scene, analytics, origin, appearance
 * and UI components are wired to each other, and finally a canvas whose buttons call the origin
 * and appearance controllers. Changes come back to the UI only through event listeners: an origin
 * change updates the OriginUI, an appearance change updates both the AppearanceUI and the preview,
 * and a gender change updates the preview. Attributes and Background are public because the lounge
 * scene reuses them.
 */
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.FighterCreation;
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Util;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.Example.Scenes
{
    /// <summary>
    /// The fighter creation scene: origin choice, appearance choice with a preview character per
    /// gender, and the name field.
    /// </summary>
    internal static class FighterCreationScene
    {
        public static void Build()
        {
            // The scope "lounge" and the count 1 go straight into the BackgroundController's Scope
            // and Count fields.
            Background("lounge", 1);
            // The preview comes first: its equipment is loaded (Start) before the first appearance.
            var preview = Ui.Go("Preview").AddComponent<CharacterAppearanceController>();
            // The two slots match the two gender toggles built later, in the same Male, Female
            // order. Assets.Characters needs at least two entries, or the Instantiate loop fails
            // on index 1.
            preview.Characters = new CharacterModel[2];
            for (var i = 0; i < 2; i++)
            {
                // Each model is instantiated as a child of the preview object and renamed "Male"
                // for index 0 and "Female" for index 1.
                preview.Characters[i] = Object.Instantiate(Assets.Characters[i], preview.transform);
                preview.Characters[i].name = i == 0 ? "Male" : "Female";
            }

            // All five components sit on this one GameObject, but their references to each other
            // are only set by the assignments below.
            var go = Ui.Go("FighterCreation");
            var scene = go.AddComponent<FighterCreationController>();
            var analytics = go.AddComponent<FighterCreationAnalytics>();
            var origins = go.AddComponent<OriginController>();
            var appearance = go.AddComponent<AppearanceController>();
            var ui = go.AddComponent<FighterCreationUI>();
            scene.OriginController = origins;
            scene.AppearanceController = appearance;
            // One analytics component is shared by the scene controller, the origin controller and
            // the appearance controller.
            scene.CreationAnalytics = analytics;
            // "Lounge" is also the scene the LoginController is given as its Lounge target.
            scene.NextScene = new SceneField("Lounge");
            origins.CreationAnalytics = analytics;
            appearance.CreationAnalytics = analytics;
            ui.Controller = scene;

            var canvas = Ui.Go("Canvas");
            var origin = Ui.Add<OriginUI>("Origin", canvas);
            origin.NameLabel = Ui.Text("Name", origin.gameObject);
            origin.DescriptionLabel = Ui.Text("Description", origin.gameObject);
            origin.Attributes = Attributes(origin.gameObject);
            Ui.Button("PreviousOrigin", origin.gameObject, origins.PreviousOrigin, "<");
            Ui.Button("NextOrigin", origin.gameObject, origins.NextOrigin, ">");
            // The event object is assigned first so that AddListener on the next line has an
            // instance to register on.
            origins.SelectedOriginChanged = new OriginController.SelectedOriginChangeEvent();
            origins.SelectedOriginChanged.AddListener(origin.OnOriginChanged);

            var looks = Ui.Add<AppearanceUI>("Appearance", canvas);
            looks.Gender = Ui.Add<GenderUI>("Gender", looks.gameObject);
            looks.Gender.Controller = appearance;
            var genders = looks.Gender.gameObject.AddComponent<ToggleGroup>();
            // Both toggles are in one ToggleGroup, so only one gender is on at a time. Their
            // order, Male then Female, matches the preview's Characters array.
            looks.Gender.Toggles = new[] { Ui.Toggle("Male", looks.Gender.gameObject, genders), Ui.Toggle("Female", looks.Gender.gameObject, genders) };
            looks.Hair = Part(looks.gameObject, "Hair", appearance.PreviousHair, appearance.NextHair);
            looks.Eyes = Part(looks.gameObject, "Eyes", appearance.PreviousEyes, appearance.NextEyes);
            looks.Mouth = Part(looks.gameObject, "Mouth", appearance.PreviousMouth, appearance.NextMouth);
            looks.SkinColor = Ui.Add<SkinColorUI>("SkinColor", looks.gameObject);
            looks.SkinColor.Image = Ui.Image("Swatch", looks.SkinColor.gameObject, "ui/swatch");
            Ui.Button("PreviousSkinColor", looks.SkinColor.gameObject, appearance.PreviousSkinColor, "<");
            Ui.Button("NextSkinColor", looks.SkinColor.gameObject, appearance.NextSkinColor, ">");
            Ui.Button("Randomize", looks.gameObject, appearance.Randomize, "Randomize");
            // Listeners run in the order they were added: the appearance panel is updated first,
            // then the preview model.
            appearance.AppearanceChanged.AddListener(looks.OnAppearanceChanged);
            appearance.AppearanceChanged.AddListener(preview.OnAppearanceChanged);
            appearance.GenderChanged.AddListener(preview.OnGenderChanged);

            ui.NameField = Ui.Input("Name", canvas);
            // CreateFighter runs on the FighterCreationUI, which was handed the name field on the
            // previous line.
            Ui.Button("Create", canvas, ui.CreateFighter, "Create");
        }

        /// <summary>
        /// Builds one appearance row: a PhysicalItemUI with a label and two buttons named from the
        /// part. For example, "Hair" produces buttons "PreviousHair" and "NextHair", bound to the
        /// given callbacks.
        /// </summary>
        private static PhysicalItemUI Part(GameObject parent, string name, UnityEngine.Events.UnityAction previous, UnityEngine.Events.UnityAction next)
        {
            var part = Ui.Add<PhysicalItemUI>(name, parent);
            part.Label = Ui.Text("Label", part.gameObject);
            Ui.Button("Previous" + name, part.gameObject, previous, "<");
            Ui.Button("Next" + name, part.gameObject, next, ">");
            return part;
        }

        /// <summary>
        /// The four attribute bars (strength, resistance, dexterity, luck).
        /// </summary>
        public static AttributeGroupUI Attributes(GameObject parent)
        {
            // Creates the group under the given parent. The local Bar function then adds each bar
            // as a child of the group, not of the parent.
            var group = Ui.Add<AttributeGroupUI>("Attributes", parent);
            AttributeBar Bar(string name)
            {
                var bar = Ui.Add<AttributeBar>(name, group.gameObject);
                bar.Fill = Ui.Image("Fill", bar.gameObject, "ui/bar_fill");
                // The text is assigned through Set with the field name "Label" instead of through
                // a property.
                bar.Set("Label", Ui.Text("Value", bar.gameObject));
                // The format carries the bar's name, so "Luck" gives "Luck {0}". Every bar gets
                // the same Step of 10.
                bar.Format = name + " {0}";
                bar.Step = 10;
                return bar;
            }
            group.Strength = Bar("Strength");
            group.Resistance = Bar("Resistance");
            group.Dexterity = Bar("Dexterity");
            group.Luck = Bar("Luck");
            return group;
        }

        /// <summary>
        /// The scene's background image, ambiance and music.
        /// </summary>
        public static BackgroundController Background(string scope, int count)
        {
            // The Image is added to the same object as the controller and handed to it through the
            // Image field.
            var background = Ui.Go("Background").AddComponent<BackgroundController>();
            background.Image = background.gameObject.AddComponent<Image>();
            background.Scope = scope;
            background.Count = count;
            return background;
        }
    }
}
