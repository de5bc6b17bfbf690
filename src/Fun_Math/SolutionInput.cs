/*
 * Holds one answer slot's text for data binding. Assigning a GameInput copies that input's text
 * into the slot and disables the GameInput. Each change to Input raises change notices for Input
 * and IsEnabled and then fires InputChanged.
 */
using System;

using System.Windows;
using MathOps;
using System.Windows.Controls;
using MVVMHelpers;


namespace Fun_Math
{
    public class SolutionInput : NotificationObject
    {


        string _input = string.Empty;


        public delegate void InpuChangedHandler(object sender, EventArgs e);

        public event InpuChangedHandler InputChanged;

        public void OnInputChange()
        {
            InputChanged(this, null);
        }
        /// <summary>
        /// Derived from Input, so it changes only through the Input setter, which also raises its
        /// change notice.
        /// </summary>
        public bool IsEnabled
        {
            get { return !string.IsNullOrEmpty(Input); }

        }
        public MathOps.SettingsModel Settings
        {
            get { return MathOps.SettingsModel.GetInstance(); }
        }

        public string Input
        {
            get { return _input; }
            private set
            {
                // Returning early on equal text keeps bindings and InputChanged handlers from
                // firing when nothing changed.
                if (_input == value)
                    return;
                _input = value;
                this.RaisePropertyChanged(() => this.Input);
                // IsEnabled has no setter of its own, so the Input setter has to announce it.
                this.RaisePropertyChanged(() => this.IsEnabled);
                OnInputChanged();
            }
        }

        void OnInputChanged()
        {
            if (InputChanged != null)
                InputChanged(this, null);
        }

        GameInput _gameInput;
        public GameInput GameInput
        {
            get
            {
                return _gameInput;
            }
            set
            {
                if (_gameInput == value)
                    return;
                _gameInput = value;
                // Passing false disables the newly attached input, so it can't be picked again
                // while this slot holds it.
                UpdateGameInput(_gameInput, false);
                if (_gameInput != null)
                    this.Input = _gameInput.Input;
                else
                    Input = "";
            }
        }

        void UpdateGameInput(GameInput gameInput, bool disconnect)
        {
            if (gameInput == null)
                return;
            // The flag is set to the disconnect argument: false disables the input and true
            // enables it again.
            gameInput.IsEnabled = disconnect;

        }
    }
}
