/*
 * Builds and maintains the contour selection tree, which has three fixed roots: envelope, service
 * and ultimate. The envelope branch is fixed at construction, while the service and ultimate
 * branches get one leaf per load combination definition of the project. Refresh rebuilds those
 * leaves only when the set changes, assigns units to the headers, and then rebuilds the flat item
 * list and the Parent links that ContourTreeItem uses to walk upward. Leaves carry no unit of
 * their own, so GetUnit finds it on the nearest ancestor. IsEqual lets GetCurrentItem map an item
 * from an earlier tree to its current instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Editor.Contours {
public sealed class ContourItemsContainer : NotifyPropertyChangedObjectBase {
	/// <summary>
	/// Flat list of the nodes in Items, flattened through Children and rebuilt only by
	/// RefreshAllItems, so leaves added since the last refresh are missing from it until the next
	/// one.
	/// </summary>
	private readonly List<ContourTreeItem> allItems = new List<ContourTreeItem>();

	/// <summary>
	/// Root nodes for the tree; Init adds Envelope, Service and Ultimate here in that order.
	/// </summary>
	public RadObservableCollection<ContourTreeItem> Items { get; } = new RadObservableCollection<ContourTreeItem>();

	public ContourItemsContainer() {
		Init();
	}

	public ContourTreeItem Envelope { get; private set; }
	/// <summary>
	/// The last Envelope leaf (displacement down), kept so callers can reach it without searching
	/// the tree.
	/// </summary>
	public ContourTreeItem DisplacementDown { get; private set; }

	public ContourTreeItem Service { get; private set; }
	public ContourTreeItem ServiceDisplacement { get; private set; }
	public ContourTreeItem ServicePressure { get; private set; }

	public ContourTreeItem Ultimate { get; private set; }
	public ContourTreeItem UltimateDisplacement { get; private set; }
	public ContourTreeItem UltimateMxx { get; private set; }
	public ContourTreeItem UltimateMyy { get; private set; }
	public ContourTreeItem UltimateMxy { get; private set; }
	public ContourTreeItem UltimateMr1 { get; private set; }
	public ContourTreeItem UltimateMr2 { get; private set; }

	public IReadOnlyList<ContourTreeItem> AllItems => allItems;
	/// <summary>
	/// Collapses every node, then re-expands only the three roots, giving back the state Init
	/// creates.
	/// </summary>
	internal void ResetIsExpanded() {
		AllItems.ForEachItem( item => item.IsExpanded = false );
		Envelope.IsExpanded = true;
		Service.IsExpanded = true;
		Ultimate.IsExpanded = true;
	}

	internal void ClearWarnings() {
		AllItems.ForEachItem( item => item.ClearWanrings() );
	}

	/// <summary>
	/// Order matters: load-case leaves are replaced first, then units are set on headers by child
	/// position, and RefreshAllItems runs last so new leaves enter AllItems and get the Parent link
	/// that GetUnit, ExpandParents and GetParentPath depend on.
	/// </summary>
	internal void Refresh( IProjectContext project ) {
		UpdateLoadCaseItems( project );
		AssignUnits( project );
		RefreshAllItems();
	}
	/// <summary>
	/// Maps an item, possibly from before a Refresh replaced the leaves, to the node now in the
	/// tree using IsEqual; returns null for null input or when nothing matches, and a header
	/// matches only itself.
	/// </summary>
	internal ContourTreeItem GetCurrentItem( ContourTreeItem item ) {
		if( item == null ) {
			return null;
		}
		return AllItems.FirstOrDefault( current => current.IsEqual( item ) );
	}

	/// <summary>
	/// Units sit on headers by child position, so the indices follow the order Init adds children:
	/// Envelope is Mux, Muy, Asx, Asy, pressure down, displacement up, displacement down; Service
	/// is displacement, pressure; Ultimate is displacement, Mxx, Myy, Mxy, Mr1, Mr2. Changing the
	/// order in Init means changing these indices, and leaves under these headers get the unit
	/// through GetUnit.
	/// </summary>
	internal void AssignUnits( IProjectContext project ) {
		MatsModelAttributes units = project.Model.Units;
		Envelope.Children[ 0 ].Unit = units.InternalForceIntensityMomentPerLength;
		Envelope.Children[ 1 ].Unit = units.InternalForceIntensityMomentPerLength;
		Envelope.Children[ 2 ].Unit = units.ReinforcementAreaPerLength;
		Envelope.Children[ 3 ].Unit = units.ReinforcementAreaPerLength;
		Envelope.Children[ 4 ].Unit = units.SoilAllowablePressure;
		Envelope.Children[ 5 ].Unit = units.DisplacementTranslation;
		Envelope.Children[ 6 ].Unit = units.DisplacementTranslation;

		Service.Children[ 0 ].Unit = units.DisplacementTranslation;
		Service.Children[ 1 ].Unit = units.SoilAllowablePressure;

		Ultimate.Children[ 0 ].Unit = units.DisplacementTranslation;
		Ultimate.Children[ 1 ].Unit = units.InternalForceIntensityMomentPerLength;
		Ultimate.Children[ 2 ].Unit = units.InternalForceIntensityMomentPerLength;
		Ultimate.Children[ 3 ].Unit = units.InternalForceIntensityMomentPerLength;
		Ultimate.Children[ 4 ].Unit = units.InternalForceIntensityMomentPerLength;
		Ultimate.Children[ 5 ].Unit = units.InternalForceIntensityMomentPerLength;
	}

	/// <summary>
	/// Each header gets its own leaf objects, one per combination, with the same labels across
	/// headers but its own sub-selection; service headers use the service combinations and ultimate
	/// headers the ultimate ones.
	/// </summary>
	private void UpdateLoadCaseItems( IProjectContext project ) {
		AddService( project, ServiceDisplacement, ContourSubSelection.Displacment );
		AddService( project, ServicePressure, ContourSubSelection.SoilPressure );

		AddUltimate( project, UltimateDisplacement, ContourSubSelection.Displacment );
		AddUltimate( project, UltimateMxx, ContourSubSelection.StressMxx );
		AddUltimate( project, UltimateMyy, ContourSubSelection.StressMyy );
		AddUltimate( project, UltimateMxy, ContourSubSelection.StressMxy );
		AddUltimate( project, UltimateMr1, ContourSubSelection.StressMr1 );
		AddUltimate( project, UltimateMr2, ContourSubSelection.StressMr2 );
	}

	private void RefreshAllItems() {
		allItems.Clear();
		allItems.AddRange( Items.Flatten( item => item.Children ) );
		// Linking starts at the three roots, so every node below them gets its Parent set while
		// the roots get null.
		SetParents( new[] { Envelope, Service, Ultimate }, null );
	}

	private void SetParents( IList<ContourTreeItem> items, ContourTreeItem parent ) {
		foreach( ContourTreeItem item in items ) {
			item.Parent = parent;
			SetParents( item.Children, item );
		}
	}

	/// <summary>
	/// Headers are never deformable; without a parent the header becomes a new root in Items.
	/// </summary>
	private ContourTreeItem Header( string title, ContourTreeItem parent = null, bool expanded = false ) {
		ContourTreeItem item = ContourTreeItem.Header( title, expanded );
		item.AllowDeforming = false;
		if( parent != null ) {
			parent.Children.Add( item );
		} else {
			Items.Add( item );
		}
		return item;
	}

	/// <summary>
	/// Keeps the existing leaves when the new list has the same count and every existing leaf has
	/// an IsEqual match in it, so their selection and expansion state survive; otherwise all
	/// children are replaced. Example: combinations A, B staying A, B gives two matches and no
	/// change, while renaming B to C, or swapping to B, A (which changes the indices stored in
	/// Selected), replaces both.
	/// </summary>
	private void ReplaceIfNeeded( ContourTreeItem parent, IList<ContourTreeItem> children ) {
		bool needReplace = false;
		if( !( needReplace = ( parent.Children.Count != children.Count ) ) ) {
			needReplace = !parent.Children.All( item => children.Any( item.IsEqual ) );
		}
		if( needReplace ) {
			parent.Children.Clear();
			parent.Children.AddRange( children );
		}
	}

	private void AddService( IProjectContext project, ContourTreeItem parent, ContourSubSelection subSelection ) {
		List<ContourTreeItem> services = new List<ContourTreeItem>();
		int index = 0;
		// Selected is the combination's position in the service definition list starting at 0;
		// three definitions give leaves 0, 1 and 2.
		foreach( LoadCombinationDefinitionModel item in project.Model.ServiceLoadCombinationDefinitions ) {
			services.Add( ContourTreeItem.Contour( item.Label, index++, subSelection, ContourSelectionType.Service ) );
		}
		ReplaceIfNeeded( parent, services );
	}

	private void AddUltimate( IProjectContext project, ContourTreeItem parent, ContourSubSelection subSelection ) {
		List<ContourTreeItem> ultimates = new List<ContourTreeItem>();
		int index = 0;
		// Same as AddService but over the ultimate definitions, with the leaves tagged Ultimate.
		foreach( LoadCombinationDefinitionModel item in project.Model.UltimateLoadCombinationDefinitions ) {
			ultimates.Add( ContourTreeItem.Contour( item.Label, index++, subSelection, ContourSelectionType.Ultimate ) );
		}
		ReplaceIfNeeded( parent, ultimates );
	}

	/// <summary>
	/// Envelope is fully built here, while the Service and Ultimate headers stay empty until
	/// Refresh adds a leaf per load combination. Among the envelope leaves only the two
	/// displacement ones allow deforming.
	/// </summary>
	private void Init() {
		Envelope = Header( Strings.StringEnvelope, expanded: true );

		ContourTreeItem muxH = Header( Strings.StringMux_Clean, Envelope );
		muxH.Children.Add( ContourTreeItem.Contour( Strings.StringTop, 0, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );
		muxH.Children.Add( ContourTreeItem.Contour( Strings.StringBottom, 1, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );

		ContourTreeItem muyH = Header( Strings.StringMuy_Clean, Envelope );
		muyH.Children.Add( ContourTreeItem.Contour( Strings.StringTop, 2, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );
		muyH.Children.Add( ContourTreeItem.Contour( Strings.StringBottom, 3, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );

		ContourTreeItem asxH = Header( Strings.StringAsx, Envelope );
		asxH.Children.Add( ContourTreeItem.Contour( Strings.StringTop, 6, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );
		asxH.Children.Add( ContourTreeItem.Contour( Strings.StringBottom, 7, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );

		ContourTreeItem asyH = Header( Strings.StringAsy, Envelope );
		asyH.Children.Add( ContourTreeItem.Contour( Strings.StringTop, 8, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );
		asyH.Children.Add( ContourTreeItem.Contour( Strings.StringBottom, 9, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );

		Envelope.Children.Add( ContourTreeItem.Contour( Strings.StringPressureDown, 11, ContourSubSelection.Displacment, ContourSelectionType.Envelope, false ) );
		Envelope.Children.Add( ContourTreeItem.Contour( Strings.StringDisplacementUp, 12, ContourSubSelection.Displacment, ContourSelectionType.Envelope, true ) );
		Envelope.Children.Add( ContourTreeItem.Contour( Strings.StringDisplacementDown, 13, ContourSubSelection.Displacment, ContourSelectionType.Envelope, true ) );
		// Read right after adding, so Last is the displacement-down leaf.
		DisplacementDown = Envelope.Children.Last();

		Service = Header( Strings.StringService, expanded: true );
		ServiceDisplacement = Header( Strings.StringDisplacement, Service );
		ServicePressure = Header( Strings.StringPressure, Service );

		Ultimate = Header( Strings.StringUltimate, expanded: true );
		UltimateDisplacement = Header( Strings.StringDisplacement, Ultimate );
		UltimateMxx = Header( Strings.StringMxx_Clean, Ultimate );
		UltimateMyy = Header( Strings.StringMyy_Clean, Ultimate );
		UltimateMxy = Header( Strings.StringMxy_Clean, Ultimate );
		UltimateMr1 = Header( Strings.StringMr1_Clean, Ultimate );
		UltimateMr2 = Header( Strings.StringMr2_Clean, Ultimate );
		// Sets the Parent links and AllItems for the initial tree before any Refresh.
		RefreshAllItems();
	}
}

/// <summary>
/// Holds one warning text for display in a tree item's Warnings list.
/// </summary>
public sealed class MessageDataItem : NotifyPropertyChangedObjectBase {
	public MessageDataItem( string message ) {
		Message = message;
	}
	public MessageDataItem() {
	}
	public string Message { get; set; }
}

public sealed class ContourTreeItem : NotifyPropertyChangedObjectBase {
	/// <summary>
	/// Shared by every contour leaf; headers use black instead.
	/// </summary>
	private static readonly Brush ItemsBrush = new SolidColorBrush( Color.FromArgb( 255, 0, 112, 213 ) );

	private bool isExpanded;
	private bool isSelected;
	private bool areWarningsVisible;

	public RadObservableCollection<ContourTreeItem> Children { get; } = new RadObservableCollection<ContourTreeItem>();
	public RadObservableCollection<MessageDataItem> Warnings { get; } = new RadObservableCollection<MessageDataItem>();
	/// <summary>
	/// This setter and the two like it below raise changing and changed notifications only when the
	/// value actually differs.
	/// </summary>
	public bool AreWarningsVisible {
		get { return areWarningsVisible; }
		set {
			if( areWarningsVisible != value ) {
				RaisePropertyChanging( nameof( AreWarningsVisible ) );
				areWarningsVisible = value;
				RaisePropertyChanged( nameof( AreWarningsVisible ) );
			}
		}
	}
	/// <summary>
	/// Set by AssignUnits on headers only; read through GetUnit, which falls back to ancestors.
	/// </summary>
	internal AttributeData Unit { get; set; }
	public ContourTreeItem Parent { get; set; }
	public ContourSubSelection SubSelection { get; set; }
	public ContourSelectionType Type { get; set; }
	public string Title { get; private set; }
	public bool IsHeader { get; private set; }
	public bool IsExpanded {
		get { return isExpanded; }
		set {
			if( isExpanded != value ) {
				RaisePropertyChanging( nameof( IsExpanded ) );
				isExpanded = value;
				RaisePropertyChanged( nameof( IsExpanded ) );
			}
		}
	}
	public Brush ForegroundColor { get; private set; }
	public bool IsSelected {
		get { return isSelected; }
		set {
			if( isSelected != value ) {
				RaisePropertyChanging( nameof( IsSelected ) );
				isSelected = value;
				RaisePropertyChanged( nameof( IsSelected ) );
			}
		}
	}


	/// <summary>
	/// Expands every ancestor up to the root but not the item itself, so the item becomes reachable
	/// in the tree.
	/// </summary>
	public void ExpandParents() {
		ContourTreeItem parent = Parent;
		while( parent != null ) {
			parent.IsExpanded = true;
			parent = parent.Parent;
		}
	}

	/// <summary>
	/// Returns root first and this item last; for the Top leaf under the Mux header that is
	/// Envelope, Mux header, Top.
	/// </summary>
	public IList<ContourTreeItem> GetParentPath() {
		List<ContourTreeItem> result = new List<ContourTreeItem>();
		ContourTreeItem parent = Parent;
		while( parent != null ) {
			result.Add( parent );
			parent = parent.Parent;
		}
		result.Reverse();
		result.Add( this );
		return result;
	}

	/// <summary>
	/// Walks upward until a unit is found or the root is passed, returning null when neither the
	/// item nor any ancestor has one. A Top leaf under Mux has no unit, so it returns the Mux
	/// header's moment-per-length unit.
	/// </summary>
	public AttributeData GetUnit() {
		AttributeData unit = Unit;
		ContourTreeItem parent = Parent;
		while( unit == null ) {
			if( parent == null ) {
				break;
			}
			unit = parent.Unit;
			parent = parent.Parent;
		}

		return unit;
	}

	/// <summary>
	/// Empties the warning list and hides it.
	/// </summary>
	public void ClearWanrings() {
		if( Warnings.Any() ) {
			Warnings.Clear();
		}
		AreWarningsVisible = false;
	}
	/// <summary>
	/// Identity always matches and a header matches nothing else. Leaves match by Selected index,
	/// selection type, sub-selection and title, so a leaf rebuilt from the same combination in the
	/// same position equals the old one.
	/// </summary>
	public bool IsEqual( ContourTreeItem other ) {
		if( other == null ) {
			return false;
		}

		if( this == other ) {
			return true;
		}

		if( IsHeader ) {
			return false;
		}

		return Selected == other.Selected
			&& Type == other.Type
			&& SubSelection == other.SubSelection
			&& string.Equals( Title, other.Title );
	}
	public bool AllowDeforming { get; set; } = true;
	public int Selected { get; set; } = 13;
	public bool IsEnabled { get; set; } = true;

	/// <summary>
	/// Headers start expanded only when asked and are drawn in black.
	/// </summary>
	public static ContourTreeItem Header( string title, bool expanded = false ) {
		return new ContourTreeItem { Title = title, IsHeader = true, IsExpanded = expanded, ForegroundColor = Brushes.Black };
	}
	/// <summary>
	/// Contour leaves start collapsed, use the shared item brush and store the given index in
	/// Selected.
	/// </summary>
	public static ContourTreeItem Contour( string title, int selected, ContourSubSelection subSelection, ContourSelectionType type, bool allowDeforming = true ) {
		return new ContourTreeItem {
			Title = title,
			IsExpanded = false,
			IsHeader = false,
			Type = type,
			Selected = selected,
			SubSelection = subSelection,
			ForegroundColor = ItemsBrush,
			AllowDeforming = allowDeforming
		};
	}
}
}
