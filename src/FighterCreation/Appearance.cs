/*
 * Holds the player's chosen appearance and converts it into GameSparks request data, sending the
 * gender as a number and each item by its ID.
 */
using EvneTec.ForgingFighters.Data;
using GameSparks.Core;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class Appearance {
        public int Gender;
        public SkinColorData SkinColor;
        public HairItemData Hair;
        public EyesItemData Eyes;
        public MouthItemData Mouth;

        /// <summary>
        /// Every item field must be set, since each ID is read without a null check.
        /// </summary>
        public GSRequestData Serialize() {
            var request = new GSRequestData();
            request.AddNumber("gender", Gender);
            request.AddString("skinColor", SkinColor.ID);
            request.AddString("hair", Hair.ID);
            request.AddString("eyes", Eyes.ID);
            request.AddString("mouth", Mouth.ID);
            return request;
        }
    }
}
