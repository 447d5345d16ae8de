// Stand-in for UnityEngine.UI's Selectable, Button, Toggle and ToggleGroup: clicks, on/off state and groups.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A control the player can use while it and every CanvasGroup above it are interactable.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// True when the control is interactable and no enclosing CanvasGroup blocks it.
        /// </summary>
        public bool IsInteractable()
        {
            if (!interactable)
                return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A click reaches only an interactable control on an active object.
        /// </summary>
        protected bool CanClick()
        {
            return isActiveAndEnabled && IsInteractable();
        }
    }

    /// <summary>
    /// Raises <see cref="onClick"/> when the host clicks it.
    /// </summary>
    public class Button : Selectable
    {
        /// <summary>
        /// The event raised by a click.
        /// </summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        /// <summary>
        /// The player's click: raises onClick unless the button cannot be used. Returns whether it did.
        /// </summary>
        public bool Click()
        {
            if (!CanClick())
                return false;
            _onClick.Invoke();
            return true;
        }
    }

    /// <summary>
    /// An on/off control; <see cref="onValueChanged"/> is raised only when the value changes. In a
    /// group, turning one on turns the others off, and the last one on cannot be turned off.
    /// </summary>
    public class Toggle : Selectable
    {
        /// <summary>
        /// The event raised with the new value.
        /// </summary>
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool _isOn;
        private ToggleGroup _group;

        public bool isOn
        {
            get { return _isOn; }
            set { Set(value); }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                    _group.UnregisterToggle(this);
                _group = value;
                if (_group == null)
                    return;
                _group.RegisterToggle(this);
                if (_isOn)
                    _group.NotifyToggleOn(this);
            }
        }

        /// <summary>
        /// The player's click: flips the value unless the toggle cannot be used. Returns whether it could.
        /// </summary>
        public bool Click()
        {
            if (!CanClick())
                return false;
            isOn = !isOn;
            return true;
        }

        private void Set(bool value)
        {
            if (_isOn == value)
                return;
            var previous = _isOn;
            _isOn = value;
            if (_group != null && (_isOn || !_group.AnyTogglesOn()))
            {
                _isOn = true;
                _group.NotifyToggleOn(this);
            }
            if (previous != _isOn)
                onValueChanged.Invoke(_isOn);
        }

        private void OnDestroy()
        {
            if (_group != null)
                _group.UnregisterToggle(this);
        }
    }

    /// <summary>
    /// Keeps at most one of its toggles on.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> _toggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle)
        {
            if (!_toggles.Contains(toggle))
                _toggles.Add(toggle);
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            _toggles.Remove(toggle);
        }

        /// <summary>
        /// Turns every other toggle of the group off.
        /// </summary>
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var other in _toggles.ToArray())
            {
                if (other != toggle)
                    other.isOn = false;
            }
        }

        internal bool AnyTogglesOn()
        {
            return _toggles.Exists(t => t.isOn);
        }
    }
}
