/*
 * Holds two linked numeric ranges, one for elements and one for joints, each a From/To pair
 * bounded below by 1 and above by a count given through Configure. Every typed value is stored in
 * a lastEntered field and validated against the other end's last typed value. On success, the
 * other end is also re-validated and applied, so a pair that becomes consistent is stored
 * together. The All flags switch a range to 1..max and bring the saved range back when cleared.
 * ToDataLimits converts the state into a LimitRange, and RangeChanged reports edits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using Limits;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    internal sealed class ElementsAndJointsRangeViewModel : MatsViewModelBase<IElementsAndJointsRangeView>, IElementsAndJointsRangeViewModel
    {
        private const int DefaultMin = 1;
        private const int DefaultMax = 100;
        /// <summary>
        /// Raw values as last typed, kept even when rejected. Validation bounds each end by the
        /// partner's entry here, not by the stored field, so a rejected value still constrains its
        /// partner.
        /// </summary>
        private int lastEnteredElementsFrom;
        private int lastEnteredElementsTo;
        private int lastEnteredJointsFrom;
        private int lastEnteredJointsTo;
        private bool allJoints;
        private bool allElements;
        /// <summary>
        /// The range saved when an All flag is switched on, written back when it is switched off.
        /// Configure also overwrites the To values when a count changes.
        /// </summary>
        private int previouslyElementFrom;
        private int previouslyElementTo;
        private int previouslyJointsFrom;
        private int previouslyJointsTo;
        private int elementsFrom;
        private int elementsTo;
        private int jointsFrom;
        private int jointsTo;
        private bool jointsEnabled;
        private bool elementsEnabled;
        private int maxElements;
        private int maxJoints;
        private Thickness margin = new Thickness(0, 0, 0, 15);
        private bool isEnabled = true;
        private bool isExpanded = true;
        /// <summary>
        /// Turned off while an All flag rewrites both ends, so the several setter calls inside
        /// raise no RangeChanged. The flag setter then raises it at most once.
        /// </summary>
        private bool fireOnRangeChanged = true;

        public ElementsAndJointsRangeViewModel(Lazy<IElementsAndJointsRangeView> view, IViewModelServices services)
            : base(view, services)
        {
            // The counts are still 0 here, so this sets both To values to 0 until Configure
            // supplies real counts.
            ResetToDefaults();
            SetBindingValidationErrorsAsHandled = true;
        }

        public event EventHandler RangeChanged;

        public Thickness Margin
        {
            get => margin;

            set
            {
                if (margin != value)
                {
                    RaisePropertyChanging(nameof(Margin));
                    margin = value;
                    RaisePropertyChanged(nameof(Margin));
                }
            }
        }

        public bool AllJoints
        {
            get => allJoints;

            set
            {
                if (allJoints != value)
                {
                    RaisePropertyChanging(nameof(AllJoints));
                    allJoints = value;

                    // Captured before the rewrite so RangeChanged is raised only when the range
                    // actually moves.
                    var oldJointsFrom = JointsFrom;
                    var oldJointsTo = JointsTo;

                    if (value)
                    {
                        View.RevertJointsToLastValue();
                    }

                    try
                    {
                        fireOnRangeChanged = false;
                        if (value)
                        {
                            // Example: MaxJoints 250 and range 5..40. Switching on saves 5 and 40
                            // and sets 1..250. Switching off sets To 40, then From 5, giving back
                            // 5..40. Each step passes validation because the partner's last typed
                            // value allows it.
                            previouslyJointsFrom = JointsFrom;
                            previouslyJointsTo = JointsTo;
                            JointsFrom = 1;
                            JointsTo = MaxJoints;
                        }
                        else
                        {
                            JointsTo = previouslyJointsTo;
                            JointsFrom = previouslyJointsFrom;
                        }
                    }
                    finally
                    {
                        fireOnRangeChanged = true;
                    }

                    if (oldJointsTo != JointsTo || oldJointsFrom != JointsFrom)
                    {
                        OnRangeChanged();
                    }

                    RaisePropertyChanged(nameof(AllJoints));
                }
            }
        }

        public bool AllElements
        {
            get => allElements;

            set
            {
                if (allElements != value)
                {
                    RaisePropertyChanging(nameof(AllElements));
                    allElements = value;

                    // Mirrors AllJoints for the element range, using the previouslyElement fields
                    // and MaxElements.
                    var oldElementFrom = ElementsFrom;
                    var oldElementTo = ElementsTo;

                    if (value)
                    {
                        View.RevertElementsToLastValue();
                    }

                    try
                    {
                        fireOnRangeChanged = false;
                        if (value)
                        {
                            previouslyElementFrom = ElementsFrom;
                            previouslyElementTo = ElementsTo;
                            ElementsFrom = 1;
                            ElementsTo = MaxElements;
                        }
                        else
                        {
                            ElementsTo = previouslyElementTo;
                            ElementsFrom = previouslyElementFrom;
                        }
                    }
                    finally
                    {
                        fireOnRangeChanged = true;
                    }

                    if (oldElementFrom != ElementsFrom || oldElementTo != ElementsTo)
                    {
                        OnRangeChanged();
                    }

                    RaisePropertyChanged(nameof(AllElements));
                }
            }
        }

        public int ElementsFrom
        {
            get => elementsFrom;

            set
            {
                // Recorded before validation, so even a rejected entry becomes the bound that
                // ElementsTo is checked against.
                lastEnteredElementsFrom = value;

                // An unchanged value is normally ignored. It is processed again when the property
                // currently shows an error, so retyping a value can clear a stale error.
                var hasErrors = CheckIfPropertyHasErrors(nameof(ElementsFrom));

                // Validate(value) receives this property's name through CallerMemberName, so this
                // property's bounds are applied.
                if (Validate(value) && (elementsFrom != value || hasErrors))
                {
                    // The partner's last typed value is re-validated and, if now valid, written
                    // without validation messages. Example: with 10..20 stored, typing To 5 fails
                    // and 20 stays. Typing From 3 then passes, 5 is checked against 3 and stored,
                    // and the range becomes 3..5.
                    ValidateAndSet(lastEnteredElementsTo, nameof(ElementsTo));
                    RaisePropertyChanging(nameof(ElementsFrom));
                    elementsFrom = value;
                    OnRangeChanged();
                    RaisePropertyChanged(nameof(ElementsFrom));
                }
            }
        }

        public int ElementsTo
        {
            get => elementsTo;

            set
            {
                // Same scheme as ElementsFrom: validated against the last typed From and
                // MaxElements, then the From entry is re-applied.
                lastEnteredElementsTo = value;

                var hasErrors = CheckIfPropertyHasErrors(nameof(ElementsTo));

                if (Validate(value) && (elementsTo != value || hasErrors))
                {
                    ValidateAndSet(lastEnteredElementsFrom, nameof(ElementsFrom));
                    RaisePropertyChanging(nameof(ElementsTo));
                    elementsTo = value;
                    OnRangeChanged();
                    RaisePropertyChanged(nameof(ElementsTo));
                }
            }
        }

        public int JointsFrom
        {
            get => jointsFrom;

            set
            {
                // Same scheme as ElementsFrom, for the joint range.
                lastEnteredJointsFrom = value;

                var hasErrors = CheckIfPropertyHasErrors(nameof(JointsFrom));

                if (Validate(value) && (jointsFrom != value || hasErrors))
                {
                    ValidateAndSet(lastEnteredJointsTo, nameof(JointsTo));
                    RaisePropertyChanging(nameof(JointsFrom));
                    jointsFrom = value;
                    OnRangeChanged();
                    RaisePropertyChanged(nameof(JointsFrom));
                }
            }
        }

        public int JointsTo
        {
            get => jointsTo;

            set
            {
                // Same scheme as ElementsTo, bounded by MaxJoints and the last typed JointsFrom.
                lastEnteredJointsTo = value;

                var hasErrors = CheckIfPropertyHasErrors(nameof(JointsTo));

                if (Validate(value) && (jointsTo != value || hasErrors))
                {
                    ValidateAndSet(lastEnteredJointsFrom, nameof(JointsFrom));
                    RaisePropertyChanging(nameof(JointsTo));
                    jointsTo = value;
                    OnRangeChanged();
                    RaisePropertyChanged(nameof(JointsTo));
                }
            }
        }

        public bool JointsEnabled
        {
            get
            {
                return jointsEnabled;
            }

            set
            {
                if (jointsEnabled != value)
                {
                    RaisePropertyChanging(nameof(JointsEnabled));
                    jointsEnabled = value;
                    RaisePropertyChanged(nameof(JointsEnabled));
                }
            }
        }

        public bool ElementsEnabled
        {
            get
            {
                return elementsEnabled;
            }

            set
            {
                if (elementsEnabled != value)
                {
                    RaisePropertyChanging(nameof(ElementsEnabled));
                    elementsEnabled = value;
                    RaisePropertyChanged(nameof(ElementsEnabled));
                }
            }
        }

        public int MaxElements
        {
            get
            {
                return maxElements;
            }

            set
            {
                // Only raises notifications. Configure writes the field directly and is what
                // brings the ranges in line with a new count.
                if (maxElements != value)
                {
                    RaisePropertyChanging(nameof(MaxElements));
                    maxElements = value;
                    RaisePropertyChanged(nameof(MaxElements));
                }
            }
        }

        public int MaxJoints
        {
            get
            {
                return maxJoints;
            }

            set
            {
                if (maxJoints != value)
                {
                    RaisePropertyChanging(nameof(MaxJoints));
                    maxJoints = value;
                    RaisePropertyChanged(nameof(MaxJoints));
                }
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;

            set
            {
                if (isEnabled != value)
                {
                    RaisePropertyChanging(nameof(IsEnabled));
                    isEnabled = value;
                    RaisePropertyChanged(nameof(IsEnabled));
                }
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;

            set
            {
                if (isExpanded != value)
                {
                    RaisePropertyChanging(nameof(IsExpanded));
                    isExpanded = value;
                    RaisePropertyChanged(nameof(IsExpanded));
                }
            }
        }

        /// <summary>
        /// Re-checks all four last typed values, setting or clearing each one's error, then returns
        /// the base IsValid.
        /// </summary>
        public bool Validate()
        {
            Validate(lastEnteredElementsTo, nameof(ElementsTo));
            Validate(lastEnteredElementsFrom, nameof(ElementsFrom));
            Validate(lastEnteredJointsTo, nameof(JointsTo));
            Validate(lastEnteredJointsFrom, nameof(JointsFrom));
            return IsValid;
        }

        /// <summary>
        /// Writes the fields directly, bypassing validation and RangeChanged. Each To is capped at
        /// 100, so MaxJoints 40 gives 1..40 and 250 gives 1..100.
        /// </summary>
        public void ResetToDefaults()
        {
            jointsEnabled = true;
            elementsEnabled = true;

            allJoints = false;
            allElements = false;

            jointsFrom = DefaultMin;
            jointsTo = MaxJoints > DefaultMax ? DefaultMax : MaxJoints;
            elementsFrom = DefaultMin;
            elementsTo = maxElements > DefaultMax ? DefaultMax : MaxElements;

            // The lastEntered copies must match the fresh fields, since validation reads them as
            // the partner bounds.
            CopyToLastEntered();
            RefreshAllProperties();
        }

        public LimitRange ToDataLimits()
        {
            // While any error exists, a fixed 1..100 pair is returned for both ranges, whatever
            // the counts are.
            if (!IsValid)
            {
                return new LimitRange(DefaultMin, DefaultMax, DefaultMin, DefaultMax);
            }

            // The joints pair goes into the Nodes fields and comes before the element pair in the
            // constructor.
            var dataLimits = new LimitRange(JointsFrom, JointsTo, ElementsFrom, ElementsTo);
            if (AllElements)
            {
                // With an All flag on, the range widens to 1..max. If max is 0, the Min makes From
                // 0 rather than 1, and the result is 0..0.
                dataLimits.ElementTo = MaxElements;
                dataLimits.ElementFrom = Math.Min(dataLimits.ElementTo, DefaultMin);
            }

            if (AllJoints)
            {
                dataLimits.NodesTo = MaxJoints;
                dataLimits.NodesFrom = Math.Min(dataLimits.NodesTo, DefaultMin);
            }

            // Sanitize values.
            dataLimits.ElementTo = Math.Min(dataLimits.ElementTo, MaxElements);
            // ElementTo was just capped at MaxElements. From is then raised to at least 1 and
            // lowered to at most To. Example: max 30 with 40..50 becomes 30..30.
            dataLimits.ElementFrom = Math.Min(Math.Max(DefaultMin, dataLimits.ElementFrom), dataLimits.ElementTo);
            dataLimits.NodesTo = Math.Min(dataLimits.NodesTo, MaxJoints);
            dataLimits.NodesFrom = Math.Min(Math.Max(DefaultMin, dataLimits.NodesFrom), dataLimits.NodesTo);

            return dataLimits;
        }

        /// <summary>
        /// A count of 0 disables its range and leaves its fields untouched. An enabled range is
        /// reset to 1..min(100, count) when From &gt;= To, when To exceeds the count, when the
        /// count changed, or when reset is passed. Example: count 250 after 250 keeps 5..40, while
        /// count 60 after 250 gives 1..60. A one-item range such as 7..7 is also reset, because
        /// equal ends count.
        /// </summary>
        public void Configure(int elementsCount, int jointsCount, bool reset = false)
        {
            elementsEnabled = elementsCount > 0;
            jointsEnabled = jointsCount > 0;

            var oldElementsCount = maxElements;
            var oldJointsCount = maxJoints;

            var isElementsCountChanged = (oldElementsCount != elementsCount) || reset;
            var isJointsCountChanged = (oldJointsCount != jointsCount) || reset;

            maxElements = elementsCount;
            maxJoints = jointsCount;

            bool configured = false;

            if (elementsEnabled)
            {
                if (((elementsFrom >= elementsTo) || (elementsTo > elementsCount)) || isElementsCountChanged)
                {
                    elementsFrom = DefaultMin;
                    elementsTo = Math.Min(DefaultMax, elementsCount);
                    configured = true;
                }
            }

            if (jointsEnabled)
            {
                if (((jointsFrom >= jointsTo) || (jointsTo > jointsCount)) || isJointsCountChanged)
                {
                    jointsFrom = DefaultMin;
                    jointsTo = Math.Min(DefaultMax, jointsCount);
                    configured = true;
                }
            }

            if (isElementsCountChanged)
            {
                // The saved To is replaced with the new To first. If AllElements was on, clearing
                // it then restores a To within the new count instead of an outdated one. If it was
                // off, the setter does nothing.
                previouslyElementTo = ElementsTo;
                AllElements = false;
                configured = true;
            }

            if (isJointsCountChanged)
            {
                previouslyJointsTo = JointsTo;
                AllJoints = false;
                configured = true;
            }

            if (configured)
            {
                // The field writes above skip the setters, so the lastEntered copies, errors and
                // bindings are brought in line here.
                this.CopyToLastEntered();
                ClearErrors();
                RefreshAllProperties();
            }
        }

        protected void OnRangeChanged()
        {
            // Skipped only while an All setter is rewriting its range.
            if (fireOnRangeChanged)
            {
                RangeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void CopyToLastEntered()
        {
            lastEnteredElementsFrom = ElementsFrom;
            lastEnteredElementsTo = ElementsTo;
            lastEnteredJointsFrom = JointsFrom;
            lastEnteredJointsTo = JointsTo;
        }

        /// <summary>
        /// Writes the matching field and raises only PropertyChanged, with no Changing
        /// notification, validation or RangeChanged.
        /// </summary>
        private void SilentlySetPropertyValue(int value, string propertyName)
        {
            if (nameof(JointsFrom) == propertyName)
            {
                jointsFrom = value;
            }

            if (nameof(JointsTo) == propertyName)
            {
                jointsTo = value;
            }

            if (nameof(ElementsFrom) == propertyName)
            {
                elementsFrom = value;
            }

            if (nameof(ElementsTo) == propertyName)
            {
                elementsTo = value;
            }

            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Used by each setter to apply the partner end once its last typed value has become valid.
        /// </summary>
        private void ValidateAndSet(int value, string propertyName)
        {
            if (Validate(value, propertyName))
            {
                SilentlySetPropertyValue(value, propertyName);
            }
        }

        private bool GetOtherProperty(string propertyName, out string otherPropertName, out int lastEntered)
        {
            otherPropertName = null;
            lastEntered = 0;
            if (!(propertyName == nameof(JointsFrom) || propertyName == nameof(JointsTo)) &&
                !(propertyName == nameof(ElementsFrom) || propertyName == nameof(ElementsTo)))
            {
                return false;
            }

            if (propertyName == nameof(JointsFrom) || propertyName == nameof(JointsTo))
            {
                otherPropertName = propertyName == nameof(JointsFrom) ? nameof(JointsTo) : nameof(JointsFrom);
                lastEntered = propertyName == nameof(JointsFrom) ? lastEnteredJointsTo : lastEnteredJointsFrom;
            }
            else
            {
                otherPropertName = propertyName == nameof(ElementsFrom) ? nameof(ElementsTo) : nameof(ElementsFrom);
                lastEntered = propertyName == nameof(ElementsFrom) ? lastEnteredElementsTo : lastEnteredElementsFrom;
            }

            return true;
        }

        /// <summary>
        /// A From must lie in 1..partner's last typed To. A To must lie in partner's last typed
        /// From..count. A disabled range always passes and drops its error. Example: with count 80
        /// and last typed From 10, To 90 gets the smaller-or-equal-to-80 message and To 5 gets the
        /// greater-or-equal-to-From message.
        /// </summary>
        private bool Validate(int value, [CallerMemberName] string propertyName = null)
        {
            if ((!jointsEnabled && (propertyName == nameof(JointsFrom) || propertyName == nameof(JointsTo))) ||
                (!elementsEnabled && (propertyName == nameof(ElementsFrom) || propertyName == nameof(ElementsTo))))
            {
                RemoveError(propertyName);
                return true;
            }

            // For a name outside the four properties both bounds stay null, and comparisons with
            // null are false, so the value passes.
            int? max = null, min = null;

            if (propertyName == nameof(JointsFrom) || propertyName == nameof(ElementsFrom))
            {
                max = propertyName == nameof(JointsFrom) ? lastEnteredJointsTo : lastEnteredElementsTo;
                min = 1;
            }
            else if (propertyName == nameof(JointsTo) || propertyName == nameof(ElementsTo))
            {
                max = propertyName == nameof(JointsTo) ? MaxJoints : MaxElements;
                min = propertyName == nameof(ElementsTo) ? lastEnteredElementsFrom : lastEnteredJointsFrom;
            }

            // isJointsTo is true for either To property and isJointsFrom for either From property.
            // They choose the message, not the range.
            var isJointsTo = propertyName == nameof(JointsTo) || propertyName == nameof(ElementsTo);
            var isJointsFrom = propertyName == nameof(JointsFrom) || propertyName == nameof(ElementsFrom);

            if (CheckIfPropertyHasErrors(propertyName))
            {
                // The old error is removed first so a passing value leaves none behind.
                RemoveError(propertyName);
            }

            if (value > max)
            {
                if (isJointsTo)
                {
                    SetError(
                        propertyName,
                        Strings.StringTheValueShallBeSmallerOrEqualToX.FormatText(max).Dot());
                }

                if (isJointsFrom)
                {
                    SetError(
                        propertyName,
                        Strings.StringTheValueMustBeSmallerOrEqualToTheToValue.Dot());
                }

                return false;
            }

            if (value < min)
            {
                if (isJointsTo)
                {
                    SetError(
                        propertyName,
                        Strings.StringTheValueMustBeGreaterOrEqualToTheFromValue.Dot());
                }

                if (isJointsFrom)
                {
                    SetError(
                        propertyName,
                        Strings.StringTheValueShallBeGreaterOrEqualToX.FormatText(min).Dot());
                }

                return false;
            }

            return true;
        }

        bool IElementsAndJointsRangeViewModel.IsValid => IsValid;
    }
}
