/*
 * Commits, cancels or checks pending edits in a WPF view through keyboard, focus and validation
 * state. Methods that take a view gather its editable controls with DiscoverChildren and skip
 * hidden ones, or optionally those with a hidden ancestor. Grids commit or cancel their row in
 * edit mode, and other controls push their bound value through CommitEditionExt or revert through
 * BoundValueInfoBehavior. Each element runs in its own try block, so one failure does not stop the
 * rest. The text cache is used only by the focused-element commit and is emptied by ClearCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
	public sealed class MouseAndKeyboardService : IMouseAndKeyboardService
	{
		public bool IsKeyDown(Key key)
		{
			return Keyboard.IsKeyDown(key);
		}

		public bool IsAnyModifierKeyPressed()
		{
			return Keyboard.Modifiers != ModifierKeys.None;
		}

		public bool IsFocusedElementInError()
		{
			// Returns false when nothing has keyboard focus or the focused element is not a
			// FrameworkElement.
			var element = Keyboard.FocusedElement as FrameworkElement;

			if (element == null)
				return false;

			return Validation.GetHasError(element);
		}

		public bool CommitEditionOfFocusedInputElementExt()
		{
			var element = Keyboard.FocusedElement as FrameworkElement;
			// Passes a null element through unchanged. CommitEditionExt then skips every branch
			// and returns false.
			return CommitEditionExt(element, useCache:true);
		}

		public void CommitEditionOfFocusedInputElement()
		{
			var element = Keyboard.FocusedElement as FrameworkElement;

			if (element == null)
				return;

			// Moving focus away, forward or else backward, lets bindings that update on lost focus
			// write the current text to their source before focus is returned.
			if (!element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)))
				element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));

			if (element is TextBoxBase elementAsTextBoxBase)
			{
				// Turning undo off clears the text box's undo history. Setting the saved value
				// back restores the previous setting, so the committed text cannot be undone to
				// the pre-commit value.
				var hasUndoableChanges = elementAsTextBoxBase.IsUndoEnabled;
				elementAsTextBoxBase.IsUndoEnabled = false;
				elementAsTextBoxBase.IsUndoEnabled = hasUndoableChanges;
			}

			// Return the focus to Element
			element.Focus();

			// Unselect
			if (element is System.Windows.Controls.TextBox yelementAsTextBox)
				yelementAsTextBox.SelectionLength = 0;
		}

		public void SetFocusTo(object control)
		{
			var element = control as DependencyObject;
			if (element == null)
				return;

			// Without a focus scope there is no logical focus to read, so the method does nothing.
			var scope = FocusManager.GetFocusScope(element);

			if (scope == null)
				return;

			var focusedElement = FocusManager.GetFocusedElement(scope);

			if (control is FrameworkElement elementToFocus)
				elementToFocus.Focus();

			focusedElement = FocusManager.GetFocusedElement(scope);
		}

		public void RemoveFocusFromGrid(object focusScope, object fallbackScopeElement)
		{
			var focusScopeDependency = focusScope as DependencyObject;

			if (focusScopeDependency == null)
				return;

			var fallbackScopeDependency = fallbackScopeElement as DependencyObject;

			if (fallbackScopeDependency == null)
				return;

			// Only logical focus inside focusScope is checked. The fallback scope is used only
			// when that element lies within a GridControl.
			var focusedElement = FocusManager.GetFocusedElement(focusScopeDependency) as DependencyObject;

			// Check if the focus is on the grid
			if (focusedElement is not null && focusedElement.ParentOfType<GridControl>() is not null)
			{
				// Candidates are taken in the order ChildrenOfType returns them. The loop sets
				// logical focus on each one and stops at the first that also accepts keyboard
				// focus.
				var focusableElementsInFallbackScope = fallbackScopeDependency.ChildrenOfType<Control>().Where(item => item.Focusable).OfType<IInputElement>().ToList();

				foreach (IInputElement elementToSetFocus in focusableElementsInFallbackScope)
				{
					FocusManager.SetFocusedElement(focusScopeDependency, elementToSetFocus);
					if (elementToSetFocus.Focus())
						break;
				}

				focusedElement = FocusManager.GetFocusedElement(focusScopeDependency) as DependencyObject;
			}
		}

		public void CancelEdition(object viewObject, bool checkParentsVisibility = true)
		{
			var dependencyObject = viewObject as DependencyObject;
			if (dependencyObject is null)
				return;

			// Unlike CommitEdition, this reverts a non-grid control when it has a validation error
			// or an uncommitted bound value. Controls without a BoundValueInfoBehavior are left as
			// they are.
			var children = DiscoverChildren(dependencyObject);

			foreach (var child in children)
			{
				try
				{
					if (child.Visibility != Visibility.Visible)
						continue;

					if (checkParentsVisibility)
					{
						// True when any ancestor UIElement is not Visible, so a control inside a
						// collapsed panel is skipped.
						var allParentsOfChildNotVisible = child.GetParents()
							.OfType<UIElement>()
							.Any(item => item.Visibility != Visibility.Visible);

						if (allParentsOfChildNotVisible)
							continue;
					}

					if (child is RadGridView gridView)
					{
						if (gridView.RowInEditMode == null)
							continue;

						gridView.CancelEdit();
						continue;
					}

					// A control is only reverted when it is in error or its bound value has not
					// been committed. Otherwise it is left untouched.
					if (!Validation.GetHasError(child) && BoundValueInfo.GetIsBoundValueCommitted(child))
						continue;

					var behaviors = Interaction.GetBehaviors(child);
					var behavior = behaviors.OfType<BoundValueInfoBehavior>().FirstOrDefault();
					behavior?.RevertToLastValue();
				}
				catch (Exception)
				{
					continue;
				}
			}
		}

		public void CommitEdition(object viewObject, bool checkParentsVisibility = true)
		{
			var dependencyObject = viewObject as DependencyObject;
			if (dependencyObject is null)
				return;

			var children = DiscoverChildren(dependencyObject);

			foreach (var child in children)
			{
				try
				{
					if (child.Visibility != Visibility.Visible)
						continue;

					if (checkParentsVisibility)
					{
						var allParentsOfChildNotVisible = child.GetParents()
							.OfType<UIElement>()
							.Any(item => item.Visibility != Visibility.Visible);

						if (allParentsOfChildNotVisible)
							continue;
					}

					if (child is RadGridView gridView)
					{
						if (gridView.RowInEditMode == null)
							continue;

						gridView.CommitEdit();
						continue;
					}

					// Already committed controls are skipped, so their binding source is not
					// updated a second time.
					var isBoundValueCommitted = BoundValueInfo.GetIsBoundValueCommitted(child);

					if (isBoundValueCommitted)
						continue;

					CommitEditionExt(child, useCache: false);
				}
				catch (Exception)
				{
					continue;
				}
			}
		}

		public void CommitOrCancelEdition(object viewObject, bool checkParentsVisibility = true)
		{
			var dependencyObject = viewObject as DependencyObject;
			if (dependencyObject is null)
				return;

			var children = DiscoverChildren(dependencyObject);
			CommitOrCancelEdition(checkParentsVisibility, children);
		}

		public void CommitOrCancelEditionInApplication()
		{
			// Covers every discovered control in the main window, always with the ancestor
			// visibility check.
			var children = DiscoverChildren(Application.Current.MainWindow);
			CommitOrCancelEdition(checkParentsVisibility: true, children);
		}

		/// <summary>
		/// Besides reporting errors, this commits every visible uncommitted control it reaches, so
		/// source values can change. It stops at the first error it finds. A grid whose row is in
		/// edit mode goes on to the same checks as other controls.
		/// </summary>
		public bool HasErrors(DependencyObject parent, bool checkParentsVisibility)
		{
			var children = DiscoverChildren(parent);
			foreach (var child in children)
			{
				try
				{
					if (child.Visibility != Visibility.Visible)
						continue;

					if (checkParentsVisibility)
					{
						var allParentsOfChildNotVisible = child.GetParents()
							.OfType<UIElement>()
							.Any(item => item.Visibility != Visibility.Visible);

						if (allParentsOfChildNotVisible)
							continue;
					}

					if (child is RadGridView gridView)
					{
						if (gridView.RowInEditMode == null)
							continue;

						if (Validation.GetHasError(gridView))
							return true;
					}

					if (Validation.GetHasError(child))
						return true;

					var isBoundValueCommitted = BoundValueInfo.GetIsBoundValueCommitted(child);

					if (isBoundValueCommitted)
						continue;

					// Committing can raise a validation error that was not there before, so the
					// error state is read again afterwards.
					CommitEditionExt(child, useCache: false);

					if (Validation.GetHasError(child))
						return true;
				}
				catch (Exception)
				{
					continue;
				}
			}

			return false;
		}

		public void ClearCache()
		{
			controlsValueCache.Clear();
		}

		public bool HasBindingValidationErrors(object viewObject)
		{
			var dependencyObject = viewObject as DependencyObject;
			if (dependencyObject is null)
				return false;

			var children = DiscoverChildren(dependencyObject);
			var hasBindingError = children
				.Any(item => Validation.GetErrors(item).Any(IsBindingError));

			return hasBindingError;
		}

		private static List<FrameworkElement> DiscoverChildren(DependencyObject dependencyObject)
		{
			var children = new List<FrameworkElement>();
			// Text boxes inside a RadGridView or a RadNumericUpDown are left out, because the grid
			// or the up-down is handled as a whole. Combo boxes are added even when they sit
			// inside a grid.
			children.AddRange(dependencyObject.ChildrenOfType<System.Windows.Controls.TextBox>().Where(item =>
				item.ParentOfType<RadGridView>() == null && item.ParentOfType<RadNumericUpDown>() == null));
			children.AddRange(dependencyObject.ChildrenOfType<RadNumericUpDown>().Where(item => item.ParentOfType<RadGridView>() == null));
			children.AddRange(dependencyObject.ChildrenOfType<RadWatermarkTextBox>().Where(item => item.ParentOfType<RadGridView>() == null));

			children.AddRange(dependencyObject.ChildrenOfType<RadGridView>());
			children.AddRange(dependencyObject.ChildrenOfType<RadComboBox>());

			return children;
		}

		private bool IsBindingError(ValidationError validationError)
		{
			return validationError.Exception is FormatException ||
				(validationError.RuleInError != null && validationError.RuleInError.ValidationStep == ValidationStep.ConvertedProposedValue);
		}

		private void CommitOrCancelEdition(bool checkParentsVisibility, List<FrameworkElement> children)
		{
			foreach (var child in children)
			{
				try
				{
					if (child.Visibility != Visibility.Visible)
						continue;

					if (checkParentsVisibility)
					{
						var allParentsOfChildNotVisible = child.GetParents()
							.OfType<UIElement>()
							.Any(item => item.Visibility != Visibility.Visible);

						if (allParentsOfChildNotVisible)
							continue;
					}

					if (child is RadGridView gridView)
					{
						if (gridView.RowInEditMode == null)
							continue;

						// The row is cancelled when CommitEdit returns false or the grid still
						// reports an error, so the grid never stays in edit mode.
						if (!gridView.CommitEdit() || Validation.GetHasError(gridView))
							gridView.CancelEdit();

						continue;
					}

					var behaviors = Interaction.GetBehaviors(child);
					var behavior = behaviors.OfType<BoundValueInfoBehavior>().FirstOrDefault();

					if (Validation.GetHasError(child))
					{
						// A control already in error is reverted rather than committed, so the
						// invalid text never reaches the source.
						behavior?.RevertToLastValue();
						continue;
					}

					var isBoundValueCommitted = BoundValueInfo.GetIsBoundValueCommitted(child);

					if (isBoundValueCommitted)
						continue;

					CommitEditionExt(child, useCache: false);

					// A RadComboBox still uncommitted after the commit attempt is also reverted.
					if (Validation.GetHasError(child) || (child is RadComboBox && !BoundValueInfo.GetIsBoundValueCommitted(child)))
						behavior?.RevertToLastValue();
				}
				catch (Exception)
				{
					continue;
				}
			}
		}

		private bool CommitEditionExt(FrameworkElement frameworkElement, bool useCache)
		{
			// Any control inside a grid only commits the grid's row in edit mode and reports true,
			// even when no row is being edited.
			var gridView = frameworkElement?.ParentOfType<RadGridView>();
			if (gridView is not null)
			{
				// this will commit edit of the row if it is in edit mode, without checking for any errors.
				if (gridView.RowInEditMode is not null)
					gridView.CommitEdit();

				return true;
			}

			if (frameworkElement is System.Windows.Controls.TextBox frameworkElementTextBox)
			{
				var execute = true;

				var isBound = false;
				// With the cache, an unchanged text is not pushed again. For example, the first
				// call with "5" finds no entry, stores "5" and commits. A second call with "5"
				// finds a match, so execute is false.
				if (useCache)
				{
					if (controlsValueCache.TryGetValue(frameworkElement.GetHashCode(), out string oldValue))
					{
						execute = !string.Equals(oldValue, frameworkElementTextBox.Text);
						isBound = true;
					}

					controlsValueCache[frameworkElement.GetHashCode()] = frameworkElementTextBox.Text;
				}

				var behaviors = Interaction.GetBehaviors(frameworkElementTextBox);
				// The behavior's committed flag decides only when the cache had no entry. A cache
				// hit already settled execute.
				if (behaviors.OfType<BoundValueInfoBehavior>().FirstOrDefault() is not null && !isBound)
					execute = !BoundValueInfo.GetIsBoundValueCommitted(frameworkElementTextBox);

				if (execute)
				{
					if (frameworkElementTextBox is UnitValueTextBox unitValueTextBox)
						BindingHelper.UpdateBindingSource(unitValueTextBox, commitExtStructureUnitValues : true);
					else
						BindingHelper.UpdateBindingSource(frameworkElementTextBox);
				}

				// The return value is true only when a text box value was pushed or a grid row was
				// handled. Other controls are updated but report false.
				return execute;
			}

			if (frameworkElement is not null)
				BindingHelper.UpdateBindingSource(frameworkElement);

			return false;
		}

		/// <summary>
		/// Maps an element's GetHashCode to the text last seen in it. Entries stay until ClearCache
		/// is called.
		/// </summary>
		private readonly Dictionary<int, string> controlsValueCache = new();
	}
}
