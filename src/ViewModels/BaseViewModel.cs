/*
 * Base for view models that gives derived setters change notification through SetProperty, which
 * stores a value and raises PropertyChanged only when it differs; it also holds an INavigation
 * reference for derived classes.
 */
using System;
using System.ComponentModel;
using Dominoes_Scoring.Models;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Dominoes_Scoring.ViewModels
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public INavigation Navigation { get; set; }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns whether the value changed, so callers can act only on real updates.
        /// </summary>
        protected virtual bool SetProperty<T>(
            ref T storage,
            T value,
            [CallerMemberName] string propertyName = "")
        {
            // Uses default equality, so a new collection instance counts as a change even with
            // identical contents.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
