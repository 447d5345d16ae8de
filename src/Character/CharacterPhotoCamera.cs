/*
 * Takes portrait snapshots with a single camera that renders into a RenderTexture sized by Rect.
 * Each request activates the object and starts a coroutine. The coroutine borrows the camera and
 * moves it under the character, then waits until the frame has rendered. It copies the image into
 * a new Texture2D for the callback and returns the camera to its parent.
 */
using System;
using System.Collections;
using Spine.Unity;
using UnityEngine;

namespace EvneTec.ForgingFighters.Character {
    public class CharacterPhotoCamera : MonoBehaviour {
        public Camera Camera;
        public Rect Rect;

        RenderTexture _texture;
        Transform _parent;
        int _pending;
        bool _busy;

        void Awake() {
            _parent = transform.parent;
        }
        
        void Start() {
            // Uses a 16-bit depth buffer; Rect's width and height are truncated to whole pixels.
            _texture = new RenderTexture((int) Rect.width, (int) Rect.height, 16);
            Camera.targetTexture = _texture;
        }

        public void TakePicture(SkeletonAnimation character, Action<Texture2D> complete) {
            // The object must be active for the coroutine to run. It is deactivated again once no
            // photo is pending.
            gameObject.SetActive(true);
            _pending++;
            StartCoroutine(DoTakePicture(character, complete));
        }

        IEnumerator DoTakePicture(SkeletonAnimation character, Action<Texture2D> complete) {
            // Photos asked for in the same frame share the one camera, so each waits its turn.
            while (_busy) {
                yield return null;
            }
            _busy = true;
            Camera.rect = Rect;

            // Placing the camera at the character's origin with unit scale gives every character
            // the same framing, wherever it stands.
            transform.SetParent(character.transform, false);
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;

            // Waits until rendering for this frame is done, so the RenderTexture holds the
            // character before it is read.
            yield return new WaitForEndOfFrame();

            var texture = ToTexture2D(_texture);
            
            complete?.Invoke(texture);
            
            transform.SetParent(_parent, false);
            _busy = false;
            
            if (--_pending == 0) {
                gameObject.SetActive(false);
            }
        }

        Texture2D ToTexture2D(RenderTexture rTex) {
            // RGB24 drops alpha; each photo is a new texture handed to the callback.
            var dest = new Texture2D((int) Rect.width, (int) Rect.height, TextureFormat.RGB24, false);
            RenderTexture.active = rTex;
            dest.ReadPixels( new Rect(0, 0, rTex.width, rTex.height), 0, 0);
            dest.Apply();
            
            return dest;
        }
    }
}
