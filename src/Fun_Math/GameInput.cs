/*
 * Holds the state of one number tile: its text, whether it can be used and whether it is in edit
 * mode. Each change raises notifications so that bindings stay current. Custom tiles start in edit
 * mode, and setting IsCustom later forces edit mode to match. Clicked raises the Click event when
 * the tile's button is tapped.
 */
namespace Fun_Math
{
    using System;
    using MathOps;
    using MVVMHelpers;

    public class GameInput : NotificationObject
    {
        public delegate void ClickHandler(object sender, EventArgs e);

        public event ClickHandler Click;

        private string _input = string.Empty;
        private bool _isInEditMode;
        private bool _isCustom;
        private bool _isEnabled;

        public GameInput(bool isCustom)
        {
            IsInEditMode = isCustom;
            IsCustom = isCustom;
        }

        public SettingsModel Settings
        {
            get { return SettingsModel.GetInstance(); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                if (_isInEditMode == value)
                    return;

                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
                RaisePropertyChanged(() => ButtonVisible);
            }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                if (_isCustom == value)
                    return;

                _isCustom = value;
                IsInEditMode = _isCustom;
                RaisePropertyChanged(() => IsCustom);
            }
        }

        public bool IsEnabled
        {
            // A tile counts as enabled only when the flag is set and it holds text, so an empty
            // Input always reads as disabled.
            get { return _isEnabled && !String.IsNullOrEmpty(Input); }
            set
            {
                if (_isEnabled == value)
                    return;

                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
                RaisePropertyChanged(() => ButtonVisible);
            }
        }

        /// <summary>
        /// The button is visible whenever the tile is enabled and not being edited. Otherwise it is
        /// visible only when ShowPhotos is false and the tile is not in edit mode. A null
        /// ShowPhotos counts as true, so with the setting unset a disabled tile's button is hidden.
        /// </summary>
        public bool ButtonVisible
        {
            get
            {
                if (IsEnabled && !IsInEditMode)
                    return true;
                bool hide = SettingsModel.GetInstance().ShowPhotos ?? true;
                return !hide && !IsInEditMode;
            }
        }

        /// <summary>
        /// Any assignment, even an empty or unchanged string, sets the enabled flag. It also
        /// notifies every dependent property, including IsInEditMode, which this setter does not
        /// change.
        /// </summary>
        public string Input
        {
            get { return _input; }
            set
            {
                _input = value;
                IsEnabled = true;
                RaisePropertyChanged(() => Input);
                RaisePropertyChanged(() => IsEnabled);
                RaisePropertyChanged(() => ButtonVisible);
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        public string State
        {
            get { return Input; }
            set { Input = value; }
        }

        /// <summary>
        /// A handler must be attached to Click first; invoking the event with no subscriber throws
        /// NullReferenceException.
        /// </summary>
        public void Clicked()
        {
            Click.Invoke(this, null);
        }
    }
}
