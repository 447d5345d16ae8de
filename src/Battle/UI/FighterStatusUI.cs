/*
 * Sets up a fighter's status panel from InitEvent data. The starting HP becomes the health bar's
 * total and the name is shown. The portrait is filled in once the model's Picture exists.
 */
using System.Collections;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.Battle.UI {
    public class FighterStatusUI : MonoBehaviour {
        public Image Picture;
        public PlayerHealthBar LifeBar;
        public TextMeshProUGUI NameField;

        public void Init(BattleFighter fighter, CharacterModel character) {
            LifeBar.Total = fighter.Hp;
            NameField.text = fighter.Name;
            
            StartCoroutine(SetPicture(character));
        }

        /// <summary>
        /// Checks once per frame; while Picture stays null, the portrait stays empty and this
        /// coroutine keeps waiting.
        /// </summary>
        IEnumerator SetPicture(CharacterModel character) {
            while (character.Picture == null) {
                yield return null;
            }

            Picture.sprite = character.Picture;
        }
    }
}
