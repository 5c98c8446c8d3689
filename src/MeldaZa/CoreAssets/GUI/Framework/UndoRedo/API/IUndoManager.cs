using System;
using System.Collections.Generic;
using System.ComponentModel;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API {
	/// <summary>
	/// Keeps the undo and redo stacks of editing actions; composite memento actions group the
	/// changes made between Begin and Complete into one step.
	/// </summary>
	public interface IUndoManager : INotifyPropertyChanged {
		/// <summary>
		/// The object whose whole state the memento actions save and restore.
		/// </summary>
		IMementoOwner Owner { get; set; }

		bool IsEnabled { get; set; }

		/// <summary>
		/// True when a property change should be recorded as a memento action now.
		/// </summary>
		bool CanPushMementoActions { get; }

		bool CanUndo { get; }

		bool CanRedo { get; }

		/// <summary>
		/// Number of composite actions open.
		/// </summary>
		int TransactionDepth { get; }

		/// <summary>
		/// The undo stack, the latest action first.
		/// </summary>
		IReadOnlyCollection<IEditingAction> UndoActions { get; }

		/// <summary>
		/// The redo stack, the latest undone action first.
		/// </summary>
		IReadOnlyCollection<IEditingAction> RedoActions { get; }

		event EventHandler<ActionsStackChangedEventArgs> UndoStackChanged;

		event EventHandler CompositeActionCompleted;

		void PushAction(IEditingAction action);

		void BeginCompositeMementoAction();

		void CompleteCompositeMementoAction();

		/// <summary>
		/// Drops the open composite action (or else the last undo action) without undoing it.
		/// </summary>
		void DiscardLastCompositeUndoAction();

		void Undo(UndoManagerFlags flags = UndoManagerFlags.Default);

		void Undo(bool enableRedo);

		void Redo();

		void Clear();

		/// <summary>
		/// Disables the manager until the returned scope is disposed.
		/// </summary>
		IDisposable Disable();
	}
}
