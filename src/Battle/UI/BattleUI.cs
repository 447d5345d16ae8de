/*
 * Runs the on-screen sequences around a battle. At the start it shows a delayed fight banner. At
 * the end it shows a slowed knockout, then a winner label, then the result popup and, if levels
 * were gained, a level-up popup. The end sequence waits for the result, which
 * OnBattleResultReceived may deliver before or during it. Closing the result popup loads the
 * Controller's Lounge scene.
 */
using System.Collections;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle.UI {
    public class BattleUI : MonoBehaviour {
        public BattleController Controller;
        public Canvas DynamicCanvas;

        [Header("Initial Sequence")]
        public GameObject FightPrefab;
        
        [Header("Final Sequence")]
        public GameObject KnockOutPrefab;
        public WinnerLabel WinnerLabelPrefab;
        
        [Header("Final Popup")]
        public BattleResultPopup ResultPopupPrefab;
        
        [Header("Level Up Popup")]
        public LevelUpPopup LevelUpPopupPrefab;

        public int BackgroundCount = 2;

        public float FightDelay = 2;
        
        /// <summary>
        /// Time scale during the knockout. WaitForSeconds counts scaled time, so a WinnerLabelDelay
        /// of 3 at a scale of 0.5 lasts 6 real seconds.
        /// </summary>
        public float TimeScale = 0.5f;
        public float WinnerLabelDelay = 3;
        
        public float FinalPopupDelay = 3;
        public float LevelUpDelay = 1;
        
        BattleResultModel _result;

        public void OnBattleStarted(InitialState initialState) {
            StartCoroutine(ShowInitialSequence());
        }

        IEnumerator ShowInitialSequence() {
            yield return new WaitForSeconds(FightDelay);
            Instantiate(FightPrefab, DynamicCanvas.transform, false);
        }

        public void OnBattleFinished(InitialState initialState, FinalState finalState) {
            StartCoroutine(ShowFinishSequence(initialState, finalState));
        }

        IEnumerator ShowFinishSequence(InitialState initialState, FinalState finalState) {
            Time.timeScale = TimeScale;
            Instantiate(KnockOutPrefab, DynamicCanvas.transform, false);
            
            yield return new WaitForSeconds(WinnerLabelDelay);
            // Restored before the winner label, so the later delays run at normal speed.
            Time.timeScale = 1f;
            
            var winnerLabel = Instantiate(WinnerLabelPrefab, DynamicCanvas.transform, false);
            
            var winnerName = initialState.Fighters[finalState.Winner].Name;
            // Fighter index 0 counts as the victory case and gets the win sound.
            winnerLabel.Setup(winnerName, finalState.Winner == 0);
            
            yield return new WaitForSeconds(FinalPopupDelay);
            
            winnerLabel.Close();

            // Polls once per frame until a result has been stored; if none arrives, the sequence
            // stays here.
            while (_result == null) {
                yield return null;
            }
            
            var resultPopup = Flipflop.Popup.Show(ResultPopupPrefab);
            resultPopup.Result = _result;
            // The scene change is tied to closing the result popup, not the level-up popup.
            resultPopup.OnClose.AddListener(() => Flipflop.LoadScene(Controller.Lounge, true));
            
            // Zero or negative EarnedLevels ends the sequence without a level-up popup.
            if (_result.EarnedLevels <= 0) 
                yield break;

            yield return new WaitForSeconds(LevelUpDelay);

            var levelUpPopup = Flipflop.Popup.Show(LevelUpPopupPrefab);
            levelUpPopup.Model = _result;
        }
        
        public void OnBattleResultReceived(BattleResultModel model) {
            _result = model;
        }
    }
}
