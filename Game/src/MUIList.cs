/*
 * Implements a draggable, scrollable container. Elements added through AddListElement are
 * registered with an MUIMultiBounds component on a generated child object, listParent, and
 * scrolling works by moving that child relative to this element's BoxCollider, which serves as the
 * visible window. DoEvent records press, drag and release state, while Update advances a per-frame
 * simulation: vertical lists follow the pointer with a rubber band at the ends and spring back,
 * and horizontal lists snap page by page through pageSnapOffset, with optional pill indicators.
 * Start must run Init before most members work, since Init sets up the collider, the list parent,
 * the pill prefabs and the scrollbar hooks. For vertical lists the MUISlider scrollbar is kept in
 * sync both ways: sliding calls ScrollTo, and each vertical update writes the current scroll
 * fraction back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
[ExecuteInEditMode]
[RequireComponent (typeof(MUIDepthSpacer))]
[RequireComponent (typeof(BoxCollider))]
// An MUIElement that can be filled with MUI elements automatically, and will be scrollable if too many elements exist in it to fit in its boundaries.
public class MUIList : MUIElement
{
	/// <summary>
	/// Scales down the pointer velocity estimate: the frame time is multiplied by this before the
	/// pointer movement is divided by it, so the estimated speed is a quarter of the raw value.
	/// </summary>
	protected const float MOBILE_SENSITIVITY_REDUCTION_FACTOR = 4.0f;

	/// <summary>
	/// Stiffness of the spring that pulls overscrolled content back to an edge, or pulls a
	/// horizontal list onto its page; springDampening is derived from it.
	/// </summary>
	protected const float springForce = 200.0f;

	public float width = 5.0f;

	public float height = 5.0f;

	/// <summary>
	/// Weight of the running velocity average: each dragging frame keeps (SmoothingFrames - 1) /
	/// SmoothingFrames of the old scrollVel, which is four fifths at the default of 5.
	/// </summary>
	protected int SmoothingFrames = 5;

	/// <summary>
	/// linearDrag removes a share of velocity proportional to it each second. invLinearDrag scales
	/// a term proportional to 1 / scrollVel, so it acts hardest on slow movement: at a value of 10
	/// and a speed of 1 it removes 10 units per second of speed.
	/// </summary>
	protected float linearDrag = 1.0f;

	protected float invLinearDrag = 10.0f;

	/// <summary>
	/// Equals 2 * sqrt(springForce), about 28.3, which is the critical damping value for a unit
	/// mass, so the spring settles without oscillating; ResetDefaultValues recomputes it the same
	/// way.
	/// </summary>
	protected float springDampening = 2.0f * Mathf.Sqrt(springForce);

	/// <summary>
	/// Distance below which a spring-driven move is finished in one step and scrollVel is zeroed.
	/// </summary>
	public float snappingThresh = 0.01f;

	/// <summary>
	/// Defines the visible window. Init finds or adds this collider and sizes it from width and
	/// height.
	/// </summary>
	public BoxCollider boxCollider;

	/// <summary>
	/// Created lazily through boundsObject; it tracks the placed elements and their combined
	/// bounds.
	/// </summary>
	private MUIMultiBounds _boundsObject;

	public MUIListDirection scrollDirection;

	/// <summary>
	/// Current scroll speed along the list axis, in world units per second. The drag, drag-decay,
	/// spring and momentum steps all share it.
	/// </summary>
	protected float scrollVel;

	/// <summary>
	/// Fraction of the current page's half width (its x extent) that the list must be dragged past
	/// to turn the page.
	/// </summary>
	private float pageSnapPct = 0.4f;

	/// <summary>
	/// Release speed above which the page turns even if the drag distance is below the pageSnapPct
	/// threshold.
	/// </summary>
	private float pageTurnVelThreshold = 10.0f;

	/// <summary>
	/// pageDragOffset is the list's x displacement from the current page's resting position during
	/// a drag. initialPageDragOffset is that displacement when the drag began; it is taken as
	/// -pageSnapOffset so that an unfinished snap is accounted for.
	/// </summary>
	private float initialPageDragOffset;

	private float pageDragOffset;

	/// <summary>
	/// Distance the horizontal list still has to travel to reach its resting page position; the
	/// spring in UpdateHorizontalScrolling drives it toward zero.
	/// </summary>
	private float pageSnapOffset;

	/// <summary>
	/// Index of the page currently shown in a horizontal list; it is also the slot of the filled
	/// pill.
	/// </summary>
	private int pageIndex;

	/// <summary>
	/// Origin of the pill row: either added to this element's position, or used as absolute x and y
	/// when usePillOffsetAsAbsolutePos is set.
	/// </summary>
	public Vector2 pillOffset = Vector2.zero;
	public bool usePillOffsetAsAbsolutePos;
	public float pillSpacing;
	/// <summary>
	/// Asset names that Init resolves through AssetManager into the prefab transforms below; an
	/// empty name leaves that prefab unset.
	/// </summary>
	public string pillFilledPrefabName = string.Empty;
	public string pillEmptyPrefabName = string.Empty;
	private Transform pillFilledPrefab;
	private Transform pillEmptyPrefab;

	/// <summary>
	/// The single pill marking the current page; whether it exists also tells the pill methods
	/// whether pills exist at all.
	/// </summary>
	private MUIImage filledPill;

	/// <summary>
	/// One entry per non-current page. An entry is null when no empty-pill prefab was loaded.
	/// </summary>
	private List<MUIImage> emptyPills = new List<MUIImage>();

	/// <summary>
	/// When set, horizontal dragging wraps the end element to the opposite end instead of exposing
	/// empty space.
	/// </summary>
	public bool loopList = false;

	/// <summary>
	/// Switches horizontal lists from the drag-and-spring model to coasting with a fixed per-frame
	/// decay.
	/// </summary>
	public bool momentum;

	/// <summary>
	/// Set when a press lands on a moving list; the next coasting frame zeroes the speed and clears
	/// the flag.
	/// </summary>
	public bool forceStopSliding;

	/// <summary>
	/// True from a press or drag start until release; the update methods follow the pointer only
	/// while it is set.
	/// </summary>
	protected bool dragging;

	/// <summary>
	/// World-space pointer positions from the camera: lastMouseLoc is the previous frame's point,
	/// used for velocity, and initialMouseLoc is the press point, used for drag distance.
	/// initialElementPosition is listParent's position at the press.
	/// </summary>
	protected Vector3 lastMouseLoc;
	protected Vector3 initialMouseLoc;
	protected Vector3 initialElementPosition;
	/// <summary>
	/// World position recorded by ResetListParent; SetPage places pages relative to it when it does
	/// not animate.
	/// </summary>
	private Vector3 initialListPosition;
	/// <summary>
	/// listParent's local position right after creation, restored by Clear.
	/// </summary>
	private Vector3 originalListParentLocalPosition;

	/// <summary>
	/// In play mode, Init drops this reference for non-vertical lists.
	/// </summary>
	public MUISlider scrollbar;
	private MUIButton scrollbarButton;

	/// <summary>
	/// Child object that holds the elements; moving it is what scrolls the list.
	/// </summary>
	protected GameObject listParent;

	public MUIMultiBounds boundsObject
	{
		// The getter creates the list parent and bounds on first access, so any member that reads
		// boundsObject can build them, even outside play mode.
		get
		{
			if( _boundsObject == null )
			{
				CreateListParent();
			}

			return _boundsObject;
		}
	}

	/// <summary>
	/// Set by Init; the pill methods do nothing until it is true.
	/// </summary>
	private bool isInitialized = false;

	/// <summary>
	/// Restores motion and paging state to defaults, including setting pageIndex to 0. Init and
	/// Clear use it.
	/// </summary>
	private void ResetDefaultValues()
	{
		scrollVel = 0.0f;
		SmoothingFrames = 5;
		linearDrag = 1.0f;
		invLinearDrag = 10.0f;
		springDampening = 2.0f * Mathf.Sqrt( springForce );
		snappingThresh = 0.01f;
		initialPageDragOffset = 0.0f;
		pageDragOffset = 0.0f;
		pageSnapOffset = 0.0f;
		pageIndex = 0;
		pageSnapPct = 0.4f;
		pageTurnVelThreshold = 10.0f;
	}

	// 'ev' is the event that this element has just received
	// overriding this function allows you to process events uniquely for specialized element types
	// return true if this element has processed the event
	// return false if this element does not process event, so other elements can process it
	public override bool DoEvent( MUIEvent ev )
	{
		// Every case ends by handing the event to the base class, so the return value always comes
		// from MUIElement.
		switch( ev )
		{
			case MUIEvent.MouseDown:
			{
				// Pressing on a sliding list stops it at once.
				if( momentum && Mathf.Abs( scrollVel ) > 0 )
				{
					scrollVel = 0.0f;
					forceStopSliding = true;
				}
				// The same pointer point seeds both the velocity sample and the drag origin.
				lastMouseLoc = MUISystem.instance.camera.ScreenToWorldPoint( InputEx.mousePosition );
				initialMouseLoc = MUISystem.instance.camera.ScreenToWorldPoint( InputEx.mousePosition );
				initialElementPosition = listParent.transform.position;
				// Takes any unfinished snap as the starting displacement, so a drag during a page
				// animation continues from where the list actually is.
				initialPageDragOffset = -pageSnapOffset;
				dragging = true;
				break;
			}
			case MUIEvent.DragBegin:
			{	
				// Repeats the paging setup for drags that start without a MouseDown.
				initialPageDragOffset = -pageSnapOffset;
				dragging = true;
				break;
			}
			case MUIEvent.MouseUp:
			case MUIEvent.DragEnd:
			{
				if( scrollDirection == MUIListDirection.Horizontal && GetType() == typeof( MUIList ) ) // NOTE: This is all super sketchy legacy code. Use at your own risk
				{
					
					// Guard for a page index past the end of the extents list: it logs and leaves
					// the switch at once, before dragging is cleared below.
					if(pageIndex >= boundsObject.boundsObjectExtents.Count)
					{
						GeneratedPlugin.DebugLog("Horizontal scrolling MUIList error with pageIndex: " + pageIndex + " with extents count: " + boundsObject.boundsObjectExtents.Count);
						break;
					}
					Vector3 currObjExtents = boundsObject.GetExtentsForObject( pageIndex );
					// The threshold is pageSnapPct of the page's half width. A page 4 units wide
					// has extent 2, so the drag must exceed 0.8 units, or the speed must exceed
					// pageTurnVelThreshold.
					float offset = currObjExtents.x * pageSnapPct;
					// Default outcome: spring back by the dragged distance onto the current page.
					pageSnapOffset = -pageDragOffset;
					if( pageDragOffset > 0 ) // snap to bigger thing
					{
						if( pageDragOffset > offset || scrollVel > pageTurnVelThreshold )
						{
							// There is no page before the first, so the first page just springs
							// back.
							if(pageIndex > 0)
							{
								// Dragged right, toward the previous page: the travel covers the
								// rest of the way over half of each page. With extents 2 and 2 and
								// a drag of 1, pageSnapOffset becomes -1 + 2 + 2 = 3, making 4
								// units in all, one page width.
								pageSnapOffset = -pageDragOffset + currObjExtents.x + boundsObject.GetExtentsForObject( pageIndex - 1 ).x;
								pageIndex--;
								UpdatePagePills();
								if( MUIListPageChanged != null )
								{
									MUIListPageChanged( pageIndex );
								}
							}
						}
					}
					else if( pageDragOffset < 0 ) // snap to smaller thing
					{
						if( pageDragOffset < -offset || scrollVel < -pageTurnVelThreshold )
						{
							// The last page only springs back.
							if(pageIndex < boundsObject.boundsObjects.Count - 1)
							{
								// Mirror case for the next page: a drag of -1 between pages of
								// extent 2 gives 1 - 2 - 2 = -3.
								pageSnapOffset = -pageDragOffset - currObjExtents.x - boundsObject.GetExtentsForObject( pageIndex + 1 ).x;
								pageIndex++;
								UpdatePagePills();
								if( MUIListPageChanged != null )
								{
									MUIListPageChanged( pageIndex );
								}
							}
						}
					}
					// Without momentum the release speed is discarded, so only the spring moves
					// the list.
					if( !momentum )
					{
						scrollVel = 0.0f;
					}
				}
				dragging = false;
				break;
			}
			case MUIEvent.ScrollDown:
			case MUIEvent.ScrollUp:
			{
				// The wheel axis value is scaled by 5 and passed on. ScrollAmount handles both
				// directions from its sign, so both wheel events share this path.
				if( isScrollable )
				{
					ScrollAmount( InputEx.GetAxis( "Mouse ScrollWheel" ) * 5f );
				}
				break;
			}
		}
		return base.DoEvent( ev );
	}

	/// <summary>
	/// Counts the elements registered with the bounds object.
	/// </summary>
	public int GetDynamicLength()
	{
		return boundsObject.boundsObjects.Count;
	}

	/// <summary>
	/// index must lie between 0 and GetDynamicLength() - 1, as the list indexer requires.
	/// </summary>
	public GameObject GetDynamicElement( int index )
	{
		return boundsObject.boundsObjects[ index ];
	}

	/// <summary>
	/// Passes AddBoundsObject whether the list is vertical. Pills are rebuilt because the page
	/// count may have changed.
	/// </summary>
	public virtual void AddListElement( GameObject newListElement )
	{
		boundsObject.AddBoundsObject( newListElement, scrollDirection == MUIListDirection.Vertical );
		RecreatePagePills();
	}
	
	/// <summary>
	/// Same as the overload above, with overlapPercent forwarded to the bounds object.
	/// </summary>
	public virtual void AddListElement( GameObject newListElement, float overlapPercent )
	{
		boundsObject.AddBoundsObject( newListElement, scrollDirection == MUIListDirection.Vertical, overlapPercent );
		RecreatePagePills();
	}
	/// <summary>
	/// Raised with the new index when the page changes through a drag release, SetPage,
	/// PrepareListClean or RemoveChildAt.
	/// </summary>
	public event Action<int> MUIListPageChanged;
	/// <summary>
	/// Brings selectedListElement into view. Horizontal lists jump to its page; vertical lists
	/// shift just enough for the element to lie inside the collider. Bounds are refreshed before
	/// and after.
	/// </summary>
	public void PrepareListClean( GameObject selectedListElement )
	{
		boundsObject.Update();
		// With one element or none, nothing needs moving.
		if( selectedListElement != null && boundsObject.boundsObjects.Count > 1 )
		{

			int selectedListElementIndex = boundsObject.boundsObjects.FindIndex( new Predicate<GameObject>( delegate(GameObject s)
	        {
	            return s == selectedListElement;
	        } ) );
			Bounds selectedListElementBounds = MUIMultiBounds.GetBoundsFromObject( boundsObject.boundsObjects[ selectedListElementIndex ] );
			if( scrollDirection == MUIListDirection.Horizontal )
			{
				SetPage( selectedListElementIndex );				
				if( MUIListPageChanged != null )
				{
					MUIListPageChanged( selectedListElementIndex );
				}
			}
			else
			{
				// Example: an element whose top is at 5, in a list whose top is at 4, moves the
				// list down by 1. An element below the bottom edge moves the list up by its gap in
				// the same way.
				float selectedTopY = selectedListElementBounds.center.y + selectedListElementBounds.extents.y;
				float selectedBotY = selectedListElementBounds.center.y - selectedListElementBounds.extents.y;
				float listTopY = collider.bounds.center.y + collider.bounds.extents.y;
				float listBotY = collider.bounds.center.y - collider.bounds.extents.y;
				if( selectedTopY > listTopY )
				{
					listParent.transform.position = new Vector3( listParent.transform.position.x, ( listParent.transform.position.y + listTopY - selectedTopY ), listParent.transform.position.z );
				}
				else if( selectedBotY < listBotY )
				{
					listParent.transform.position = new Vector3( listParent.transform.position.x, ( listParent.transform.position.y + listBotY - selectedBotY ), listParent.transform.position.z );
				}
			}
		}
		boundsObject.Update();
	}

	/// <summary>
	/// Lays out a horizontal list around selectedListElement, using a spacing taken from the first
	/// two elements' centres. It then centres the content when the content fits inside the
	/// collider.
	/// </summary>
	public void PrepareList( GameObject selectedListElement )
	{
		boundsObject.Update();
		// listX and listZ are the left and right edges of the box collider along its local x, so
		// listWidth equals boxCollider.size.x.
		float listX = this.boxCollider.center.x - this.boxCollider.size.x * 0.5f;
		float listZ = this.boxCollider.center.x + this.boxCollider.size.x * 0.5f;
		float listWidth = listZ - listX;

		if( selectedListElement != null && boundsObject.boundsObjects.Count > 1 )
		{

			int selectedListElementIndex = boundsObject.boundsObjects.FindIndex( new Predicate<GameObject>( delegate(GameObject s)
	        {
	            return s == selectedListElement;
	        } ) );
			float elementsSeperation = boundsObject.boundsObjects[1].collider.bounds.center.x - boundsObject.boundsObjects[0].collider.bounds.center.x;
			float firstXSize = boundsObject.boundsObjects[0].collider.bounds.size.x;
			// Shifts the list left by index times spacing plus the first element's width: a
			// spacing of 2, an index of 3 and a width of 1.5 move it 7.5 units left.
			listParent.transform.position -= Vector3.right * ( ( elementsSeperation * selectedListElementIndex ) + firstXSize );
			boundsObject.Update();
		}

		// check to see if there is any wiggle room
		float boundX = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
		float boundZ = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
		float boundsWidth = boundZ - boundX;

		if( boundsWidth <= listWidth )
		{
			// then we can attempt to align lists to center so they are perfectly centered
			listParent.transform.position += ( Vector3.right * ( boxCollider.center.x - boundsObject.bounds.center.x ) );
		}
		else
		{
			// or we can do nothing, in which case the list wobbles a bit in the beginning and end since the bounds are overflowed
		}
	}
	/// <summary>
	/// In Unity, OnEnable runs before Start, so on the first enable Init has not run yet: pill
	/// creation returns early and scrollbarButton is still unset. This work takes effect on later
	/// enables.
	/// </summary>
	public virtual void OnEnable()
	{
		if( Application.isPlaying )
		{ 
			RecreatePagePills(); // these pills serve as an indicator for what page a list is on
		}

		// set the scrollbar to be disabled by default
		if( Application.isPlaying && scrollbar != null && scrollbarButton != null )
		{
			// Despite the names, these compare heights: the button is disabled when the content is
			// no taller than the collider.
			float boundsX = boundsObject.bounds.extents.y * 2.0f;
			float mColX = collider.bounds.extents.y * 2.0f;
			scrollbarButton.SetDisabled( boundsX <= mColX );
		}
	}

	public virtual void OnDisable()
	{
		// Pills go back to the pool whenever the list is disabled in play mode.
		if( Application.isPlaying )
		{ 
			DestroyPagePills();
		}
	}
	
	public int GetPage()
	{
		return pageIndex;
	}
	
	/// <summary>
	/// Counts the extents list, whereas SetPage clamps against boundsObjects.Count.
	/// </summary>
	public int GetNumPages()
	{
		return boundsObject.boundsObjectExtents.Count;
	}

	public void SetPage( int idx )
	{
		SetPage( idx, false );
	}

	public void SetPage( int idx, bool scrollToPage )
	{
		// Clamp example: with 4 pages, 7 becomes 3 and -2 becomes 0. If the clamped index is
		// already the current page, nothing happens, and no event is raised.
		idx = Mathf.Clamp( idx, 0, boundsObject.boundsObjects.Count - 1 );
		if( idx != pageIndex )
		{
			scrollVel = 0.0f;
			if( scrollToPage )
			{
				// An unfinished snap blocks a new animated page change, and the call returns
				// without changing the page.
				if( pageSnapOffset != 0.0f )
				{
					return; // currently animating
				}
				float currListPos = 0.0f;
				float nextListPos = 0.0f;
				// Both sums add the full width (2 * extent) of every page up to and including
				// their index. With extents 2, 2 and 2, moving from page 0 to page 2 gives -12 -
				// (-4) = -8, so the spring carries the list 8 units left.
				for( int i = 0; i < boundsObject.boundsObjectExtents.Count; ++i )
				{
					if( i > idx && i > pageIndex )
					{
						break;
					}
					if( i <= pageIndex )
					{
						currListPos -= boundsObject.boundsObjectExtents[ i ].x * 2f;
					}
					if( i <= idx )
					{
						nextListPos -= boundsObject.boundsObjectExtents[ i ].x * 2f;
					}
				}

				pageSnapOffset = nextListPos - currListPos;
			}
			else
			{
				// Sums the widths of the pages before idx and places the list that far left of its
				// initial position: page 2, with two pages of width 4 before it, lands 8 units
				// left.
				float nextListPos = 0.0f;
				for( int i = 0; i < boundsObject.boundsObjectExtents.Count; ++i )
				{
					if( i == idx )
					{
						break;
					}
					nextListPos += boundsObject.boundsObjectExtents[ i ].x * 2f;
				}

				listParent.transform.position = new Vector3( initialListPosition.x - nextListPos, listParent.transform.position.y, listParent.transform.position.z );
			}

			pageIndex = idx;
			UpdatePagePills();

			if( MUIListPageChanged != null )
			{
				MUIListPageChanged( pageIndex );
			}
		}
	}

	/// <summary>
	/// Returns null rather than throwing for an out-of-range page.
	/// </summary>
	public GameObject GetBoundsObjectForPage( int page )
	{
		if( page >= 0 && page < boundsObject.boundsObjects.Count )
		{
			return boundsObject.boundsObjects[ page ];
		}

		return null;
	}

	public void RecreatePagePills() // just a helper function that destroys pages and then recreates them
	{
		// Destroying first clears filledPill, so the early return in CreatePagePills does not
		// block the rebuild.
		DestroyPagePills();
		CreatePagePills();
		UpdatePagePills();
	}

	private void CreatePagePills()
	{
		// Before Init there are no prefabs yet.
		if( !isInitialized )
		{
			return;
		}

		// Pills already exist; RecreatePagePills destroys them first.
		if( filledPill != null )
		{
			return;
		}

		// create page pills ( for paging )
		if( scrollDirection == MUIListDirection.Horizontal && boundsObject.boundsObjects != null )
		{
			Vector3 origin = transform.position;
			if( usePillOffsetAsAbsolutePos )
			{
				origin.x = pillOffset.x;
				origin.y = pillOffset.y;
			}
			else
			{
				origin.x += pillOffset.x;
				origin.y += pillOffset.y;
			}
			// Creates one empty pill per page except the current one, count - 1 in all, each
			// spawned from the pool at the origin; UpdatePagePills sets their x afterwards.
			for( int i = 0; i < boundsObject.boundsObjects.Count - 1; ++i )
			{
				// create the empty pill
				MUIImage pill = null;
				if( pillEmptyPrefab != null )
				{
					Transform newPill = Pool.Instantiate( pillEmptyPrefab, origin, Quaternion.identity ) as Transform;
					pill = newPill.GetComponent<MUIImage>();
				}
				// A null is stored when there is no prefab, keeping the entry count that
				// UpdatePagePills indexes by.
				emptyPills.Add( pill );
			}

			// create the filled pill
			if( pillFilledPrefab != null )
			{
				Transform fPill = Pool.Instantiate( pillFilledPrefab, origin, Quaternion.identity ) as Transform;
				filledPill = fPill.GetComponent<MUIImage>();
			}
		}
	}

	/// <summary>
	/// Spreads the pills in a row centred on this element's x (or on 0 in absolute mode) and puts
	/// the filled pill in the pageIndex slot.
	/// </summary>
	private void UpdatePagePills()
	{
		if( !isInitialized )
		{
			return;
		}

		if( filledPill == null )
		{
			return;
		}

		int numPills = boundsObject.boundsObjects.Count;
		// The filled pill's width is used as the width of every pill.
		float pillPixelSize = filledPill.width;
		float totalSpacing = ( numPills - 1 ) * pillSpacing;
		if( totalSpacing < 0.0f ) totalSpacing = 0.0f;
		float pillsTotalPlusSpacing = ( numPills * pillPixelSize ) + totalSpacing;
		// Step between pill centres: total row width divided by the pill count. With 3 pills of
		// width 1 and no spacing, the total is 3, the step is 1 and the first centre is x - 1,
		// giving centres at x - 1, x and x + 1.
		float totalPixelSep = pillsTotalPlusSpacing / numPills;
		
		float xPos = 0.0f;
		if( !usePillOffsetAsAbsolutePos )
		{
			xPos = transform.position.x;
		}
		xPos = xPos - ( pillsTotalPlusSpacing * 0.5f ) + ( pillPixelSize * 0.5f ); // start at far left

		int pillIdx = 0;
		// Empty pills are handed out in order to every slot except the current page, so emptyPills
		// needs count - 1 entries.
		for( int i = 0; i < boundsObject.boundsObjects.Count; ++i )
		{
			if( i == pageIndex )
			{
				// update the active pill's position
				Vector3 pillPos = filledPill.transform.position;
				pillPos.x = xPos;
				filledPill.transform.position = pillPos;
			}
			else
			{
				// update the next empty pill's position
				Vector3 pillPos = emptyPills[ pillIdx ].transform.position;
				pillPos.x = xPos;
				emptyPills[ pillIdx ].transform.position = pillPos;

				++pillIdx;
			}
			xPos += totalPixelSep;
		}
	}

	/// <summary>
	/// Returns pills to the pool, keyed by the prefab they came from; null entries are skipped.
	/// </summary>
	private void DestroyPagePills()
	{
		if( filledPill != null )
		{
			Pool.Destroy( filledPill.gameObject, pillFilledPrefab );
			filledPill = null;
		}
		for( int i = 0; i < emptyPills.Count; ++i )
		{
			if( emptyPills[ i ] != null )
			{
				Pool.Destroy( emptyPills[ i ].gameObject, pillEmptyPrefab );
			}
		}
		emptyPills.Clear();
	}

	/// <summary>
	/// Init runs after the base Start and is guarded, so a second call does nothing.
	/// </summary>
	public override void Start()
	{
		base.Start();
		Init();
	}
	
	private void Init()
	{
		if( isInitialized )
		{
			return;
		}
		
		// Defaults are reset first, so a snappingThresh value set in the inspector is overwritten
		// here.
		ResetDefaultValues();
		isInitialized = true;

		if( boxCollider == null )
		{
			// Uses an existing BoxCollider and adds one only if none is present.
			boxCollider = ( BoxCollider )GetComponent( typeof( BoxCollider ) );
			if( boxCollider == null )
			{
				boxCollider = ( BoxCollider )gameObject.AddComponent( typeof( BoxCollider ) );
			}
		}
		boxCollider.hideFlags = HideFlags.HideInInspector;
		UpdateColliderSize();
		
		// Replaces any input flags set earlier with Draggable alone.
		inputFlags = MUIInputFlags.Draggable;

		// The list parent is built here only in play mode; in the editor, the boundsObject getter
		// still creates it on first access.
		if( Application.isPlaying )
		{
			CreateListParent();
		}

		if( !string.IsNullOrEmpty( pillEmptyPrefabName ) )
		{
			pillEmptyPrefab = AssetManager.GetAsset<Transform>( pillEmptyPrefabName );
		}
		if( !string.IsNullOrEmpty( pillFilledPrefabName ) )
		{
			pillFilledPrefab = AssetManager.GetAsset<Transform>( pillFilledPrefabName );
		}

		// if we're in play mode and a scrollbar has been provided, add our
		// delegates to it
		if( Application.isPlaying &&
			scrollbar != null )
		{
			// Non-vertical lists log an error and drop the scrollbar reference.
			if( scrollDirection != MUIListDirection.Vertical )
			{
				GeneratedPlugin.DebugLogError( "MUIList only supports scrollbars with vertical lists!" );
				scrollbar = null;
			}
			else
			{
				// grab this scrollbar's button
				MUIButton[] scrollbarButtons = scrollbar.GetComponentsInChildren<MUIButton>( true );
				if( scrollbarButtons.Length > 0 )
				{
					scrollbarButton = scrollbarButtons[ 0 ];
				}

				// add mouse wheel handlers to the scrollbar
				scrollbar.SetMouseWheelUpCallback( delegate( MUIElement element )
				{
					DoEvent( MUIEvent.ScrollUp );
				} );
				scrollbar.SetMouseWheelDownCallback( delegate( MUIElement element )
				{
					DoEvent( MUIEvent.ScrollDown );
				} );
				// A value of 1 means the top of the content, matching ScrollTo and the value
				// written back in UpdateVerticalScrolling.
				scrollbar.SetScrollValue( 1.0f, true );
				scrollbar.SetSlidingCallback( OnScrollSlide );
			}
		}
	}

	/// <summary>
	/// Slider callback: it ignores senders that are not sliders and scrolls to the slider's value.
	/// </summary>
	private void OnScrollSlide( MUIElement elem )
	{
		MUISlider slider = elem as MUISlider;
		if( slider == null )
		{
			return;
		}

		ScrollTo( slider.GetScrollValue() );
	}
	
	/// <summary>
	/// Does nothing when the bounds object already exists. Otherwise it builds the child that holds
	/// the elements, places it with ResetListParent before adding the bounds component, and
	/// remembers its local position for Clear.
	/// </summary>
	private void CreateListParent()
	{
		if( _boundsObject == null )
		{
			listParent = new GameObject();
			listParent.transform.parent = transform;
			listParent.name = "ListParent";
			ResetListParent();

			_boundsObject = ( MUIMultiBounds )listParent.AddComponent( typeof( MUIMultiBounds ) );
			originalListParentLocalPosition = listParent.transform.localPosition;
		}
	}

	/// <summary>
	/// Anchors the list parent at the top centre of the collider for vertical lists, or at the left
	/// centre for horizontal ones.
	/// </summary>
	public void ResetListParent()
	{
		listParent.transform.localScale = Vector3.one;
		if( scrollDirection == MUIListDirection.Vertical )
		{
			listParent.transform.position = collider.bounds.center + new Vector3( 0.0f, collider.bounds.extents.y, 0.0f );
		}
		else
		{
			listParent.transform.position = collider.bounds.center - new Vector3( collider.bounds.extents.x, 0.0f, 0.0f );
		}
		// Sets z to a fixed offset from this element's z, keeping the elements at a constant depth
		// relative to the list.
		listParent.transform.position = new Vector3( listParent.transform.position.x, listParent.transform.position.y, transform.position.z + 0.14999999f );
		listParent.transform.localRotation = Quaternion.identity;
		// SetPage measures page positions from this point.
		initialListPosition = listParent.transform.position;
	}

	// get rid of everybody in the listParent
	public virtual void Clear( bool destroyChildren = false )
	{
		// Without a parent there is nothing to clear, so one is created. In either case the bounds
		// object is emptied and defaults are restored, which also resets pageIndex to 0.
		if( listParent == null )
		{
			CreateListParent();
		}
		else
		{
			// take 'em out
			if( destroyChildren )
			{
				// The result includes listParent's own transform, hence the check below. Destroy
				// takes effect at the end of the frame, while the bounds list is emptied at once.
				Transform[] clearedObjects = listParent.GetComponentsInChildren<Transform>( true );
				foreach( Transform clearedObject in clearedObjects )
				{
					if( listParent.gameObject != clearedObject.gameObject )
					{
						UnityEngine.Object.Destroy( clearedObject.gameObject );
					}
				}
			}

			// reset things to default
			ResetListParent();

			// ResetListParent set the world position; this line restores the creation-time local
			// position over it.
			listParent.transform.localPosition = originalListParentLocalPosition;
		}

		_boundsObject.clear();
		
		ResetDefaultValues();
	}

	/// <summary>
	/// Removes the element at index from the bounds object and returns it.
	/// </summary>
	public GameObject RemoveChildAt( int index )
	{
		GameObject elem = GetDynamicElement( index );

		if( scrollDirection == MUIListDirection.Horizontal )
		{
			// if we are currently looking at the page we just removed (or are past that page), then move the list forward on change
			if( pageIndex != 0 && index <= pageIndex ) // can skip this check for vertical lists because there's no consequences of a slight position change in that direction
			{
				// Moves the list right by the current page's full width (2 * extent) and steps
				// back one page.
				listParent.transform.position += new Vector3( boundsObject.boundsObjectExtents[ pageIndex ].x * 2f, 0f, 0f );
				pageIndex--;
				if( MUIListPageChanged != null )
				{
					MUIListPageChanged( pageIndex );
				}
			}
		}

		// The bounds are changed only after the page adjustment, because that adjustment reads the
		// extents of a page still in the list.
		boundsObject.RemoveBoundsObjectAt( index, scrollDirection == MUIListDirection.Vertical );

		RecreatePagePills();

		return elem;
	}

	/// <summary>
	/// Depth is zero, so the collider is a flat rectangle in x and y.
	/// </summary>
	public void UpdateColliderSize()
	{
		if( boxCollider != null )
		{
			boxCollider.size = new Vector3( width, height, 0.0f );
		}
	}
		
	// Update is called once per frame
	public virtual void Update() 
	{
		// Nothing moves in the editor or after SetScrollable(false).
		if( !Application.isPlaying || !isScrollable )
		{
			return;
		}

		if( scrollDirection == MUIListDirection.Vertical )
		{
			UpdateVerticalScrolling();
		}
		else
		{
			UpdateHorizontalScrolling();
		}
	}

	/// <summary>
	/// Per-frame horizontal motion, applied only when the content is wider than the collider. There
	/// are three modes: following the pointer while dragging, coasting when momentum is set, and
	/// otherwise drag decay plus a spring toward pageSnapOffset.
	/// </summary>
	protected virtual void UpdateHorizontalScrolling()
	{
		float boundsXMax = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
		float boundsXMin = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
		float collXMax = collider.bounds.center.x + collider.bounds.extents.x;
		float collXMin = collider.bounds.center.x - collider.bounds.extents.x;

		// Only bother with scrolling if the list extends past the boundaries of the scroller
		if( ( boundsXMax - boundsXMin ) > ( collXMax - collXMin ) )
		{
			float horizontalPos = listParent.transform.position.x;
			if( dragging )
			{
				Vector3 mousePos = MUISystem.instance.camera.ScreenToWorldPoint( InputEx.mousePosition );
				float vDiff = mousePos.x - initialMouseLoc.x;
				float absVDiff = Mathf.Abs( vDiff );
				// make it harder to drag past the edges of the element
				vDiff = Mathf.Lerp( absVDiff, Mathf.Sqrt( absVDiff ), absVDiff ) * Mathf.Sign( vDiff );

				// Lerp clamps its weight to the range 0 to 1, so from 1 unit on, the applied
				// distance is the square root of the pointer distance: a 4-unit pointer move moves
				// the list 2 units, and a 0.25-unit move moves it about 0.31.
				listParent.transform.position = initialElementPosition + Vector3.right * vDiff;

				boundsObject.Update();
				boundsXMax = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
				boundsXMin = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
				// Looping: as soon as one edge of the content comes inside the collider, an
				// element is moved over from the other end, and the bounds are read again.
				if( loopList )
				{
					if( boundsXMax < collXMax )
					{
						if( ( boundsXMax - collXMax ) <= 0.0f )
						{
							// move the left most element onto the right
							MoveLeftMostElement();
							boundsObject.Update();
							boundsXMax = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
							boundsXMin = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
						}
					}
					else if( boundsXMin > collXMin )
					{
						if( ( boundsXMin - collXMin ) >= 0.0f )
						{
							// move the right most element onto the left
							MoveRightMostElement();
							boundsObject.Update();
							boundsXMax = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
							boundsXMin = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
						}
					}
				}
				if( scrollDirection == MUIListDirection.Horizontal )
				{
					// Displacement from the current page's resting position, used on release to
					// decide whether to turn the page.
					pageDragOffset = initialPageDragOffset + listParent.transform.position.x - initialElementPosition.x;
				}
				float deltaTime = MUISystem.UIDeltaTime;
				deltaTime *= MOBILE_SENSITIVITY_REDUCTION_FACTOR;
				// Velocity estimate: this frame's pointer move over four times the frame time,
				// plus four fifths of the previous value. A 0.1 move at 0.02 s adds 0.1 / 0.08 =
				// 1.25.
				scrollVel = ( ( mousePos.x - lastMouseLoc.x ) / deltaTime ) + ( scrollVel * ( SmoothingFrames - 1 ) / SmoothingFrames );
				lastMouseLoc = mousePos;
			}
			else if( momentum )
			{
				float absScrollVel = Mathf.Abs( scrollVel );
				if( absScrollVel > 0 ) // if the list is overflowing, do the momentum physics
				{
					// Loses 2% of its speed each frame, regardless of frame time.
					scrollVel *= 0.98f;
					if( forceStopSliding )
					{
						scrollVel = 0.0f;
						forceStopSliding = false;
					}
					listParent.transform.position += Vector3.right * scrollVel * MUISystem.UIDeltaTime;
					boundsObject.Update();
					boundsXMax = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
					boundsXMin = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
					// While coasting, whichever edge comes inside the collider pulls an element
					// over from the far end in the direction of travel, whether or not loopList is
					// set.
					if( ( boundsXMax - collXMax ) <= 0f && scrollVel < 0.0f )
					{
						MoveLeftMostElement();
					}
					else if( ( boundsXMin - collXMin ) >= 0f && scrollVel > 0.0f )
					{
						MoveRightMostElement();
					}
				}
			}
			else // if physics is enabled, roll w/it
			{
				// update scroll velocity
				if( Mathf.Abs( scrollVel ) > 0.0f ) // apply drag to velocity
				{
					// Drag step: v - v * linearDrag * dt - (1 / v) * invLinearDrag * dt. With v =
					// 5 and dt = 0.02, this gives 5 - 0.1 - 0.04 = 4.86. The clamp stops the 1 / v
					// term from flipping the sign as v nears zero.
					if( scrollVel > 0.0f )
					{
						scrollVel = scrollVel - ( scrollVel * linearDrag * MUISystem.UIDeltaTime ) - ( ( 1.0f / scrollVel ) * MUISystem.UIDeltaTime * invLinearDrag );
						scrollVel = Mathf.Max( 0.0f, scrollVel );
					}
					else
					{
						scrollVel = scrollVel - ( scrollVel * linearDrag * MUISystem.UIDeltaTime ) - ( ( 1.0f / scrollVel ) * MUISystem.UIDeltaTime * invLinearDrag );
						scrollVel = Mathf.Min( 0.0f, scrollVel );
					}
				}
				// Set when a snap puts the list in place directly, so the velocity move below is
				// skipped.
				bool velocityZeroed = false;
				// Horizontal lists use only the page spring. The edge springs below apply to other
				// directions and pull a content edge that has moved inside the collider back out
				// to it.
				if( scrollDirection == MUIListDirection.Horizontal )
				{
					// apply spring force
					scrollVel += springForce * pageSnapOffset * MUISystem.UIDeltaTime - ( scrollVel * springDampening * MUISystem.UIDeltaTime );
					// The distance moved this frame is taken off the remaining offset, so over the
					// whole snap the list travels pageSnapOffset in total.
					pageSnapOffset -= scrollVel * MUISystem.UIDeltaTime;
					// Within snappingThresh the snap ends in place, and the leftover fraction is
					// dropped.
					if( Mathf.Abs( pageSnapOffset ) < snappingThresh )
					{
						pageSnapOffset = 0.0f;
						listParent.transform.position = new Vector3( horizontalPos + pageSnapOffset, listParent.transform.position.y, listParent.transform.position.z );
						velocityZeroed = true;
						scrollVel = 0.0f;
					}
				}
				else if( boundsXMax < collXMax )
				{
					// apply spring force 
					scrollVel += springForce * ( collXMax - boundsXMax ) * MUISystem.UIDeltaTime - ( scrollVel * springDampening * MUISystem.UIDeltaTime );
					if( scrollVel > 0.0f ) // zero out the pixels left to push
					{
						if( ( collXMax - boundsXMax ) < snappingThresh )
						{
							// Close enough: the list is moved by the exact remaining gap and
							// stopped.
							listParent.transform.position = new Vector3( horizontalPos + collXMax - boundsXMax, listParent.transform.position.y, listParent.transform.position.z );
							velocityZeroed = true;
							scrollVel = 0.0f;
						}
					}
				}
				else if( boundsXMin > collXMin )
				{
					// apply spring force
					scrollVel += springForce * ( collXMin - boundsXMin ) * MUISystem.UIDeltaTime - ( scrollVel * springDampening * MUISystem.UIDeltaTime );
					if( scrollVel < 0.0f ) // zero out the pixels left to push
					{
						if( ( boundsXMin - collXMin ) < snappingThresh )
						{
							listParent.transform.position = new Vector3( horizontalPos + collXMin - boundsXMin, listParent.transform.position.y, listParent.transform.position.z );
							velocityZeroed = true;
							scrollVel = 0.0f;
						}
					}
				}
				// Otherwise the list integrates the velocity from its x at the start of the frame.
				if( !velocityZeroed )
				{
					listParent.transform.position = new Vector3( horizontalPos + ( scrollVel * MUISystem.UIDeltaTime ), listParent.transform.position.y, listParent.transform.position.z );
				}
			}
		}
	}

	/// <summary>
	/// Positions vertical content from a fraction between 0 and 1: 0 aligns the content bottom with
	/// the collider bottom, and 1 aligns the content top with the collider top. With content 10
	/// tall and a collider 4 tall, a value of 1 puts the content bottom 6 below the collider
	/// bottom, so the content top meets the collider top.
	/// </summary>
	public void ScrollTo( float percentage )
	{
		float boundsHeight = boundsObject.bounds.extents.y * 2f;
		float boundsYMin = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;
		float collHeight = collider.bounds.extents.y * 2f;
		float collYMin = collider.bounds.center.y - collider.bounds.extents.y;
		float verticalPos = listParent.transform.position.y;
		if( boundsHeight > collHeight )
		{
			listParent.transform.position = new Vector3( listParent.transform.position.x, verticalPos + collYMin - boundsYMin + ( percentage * ( collHeight - boundsHeight ) ), listParent.transform.position.z );
			boundsObject.Update();
			scrollVel = 0.0f;

			// Hook for subclasses after a jump; it is empty here.
			RefreshItems();
		}
	}

	public void ScrollList( bool up )
	{
		// Fixed speed of 5 units per second, scaled by frame time.
		ScrollAmount( MUISystem.UIDeltaTime * ( up ? 5F : -5F ) );
	}

	/// <summary>
	/// Moves vertical content by scroll, with positive values moving it down. Each direction is
	/// capped at the content still hidden past that edge: 0.5 with only 0.3 hidden above moves 0.3.
	/// Nothing happens if the content fits.
	/// </summary>
	public void ScrollAmount( float scroll )
	{
		float boundsYMax = boundsObject.bounds.center.y + boundsObject.bounds.extents.y;
		float boundsYMin = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;
		float collYMax = collider.bounds.center.y + collider.bounds.extents.y;
		float collYMin = collider.bounds.center.y - collider.bounds.extents.y;
		if( ( boundsYMax - boundsYMin ) > ( collYMax - collYMin ) ) // if the stuff in the box are too big
		{
			if( collYMax < boundsYMax && scroll > 0f ) //scrolling up
			{
				scroll = Mathf.Min( scroll, boundsYMax - collYMax );
				listParent.transform.position = new Vector3( listParent.transform.position.x, ( listParent.transform.position.y - scroll ), listParent.transform.position.z );
				boundsObject.Update();
			}
			else if( collYMin > boundsYMin && scroll < 0f ) //scrolling down
			{
				scroll = Mathf.Max( scroll, boundsYMin - collYMin );
				listParent.transform.position = new Vector3( listParent.transform.position.x, ( listParent.transform.position.y - scroll ), listParent.transform.position.z );
				boundsObject.Update();
			}
		}
	}

	/// <summary>
	/// Called by ScrollTo after the content moves; subclasses override it.
	/// </summary>
	public virtual void RefreshItems() {}

	/// <summary>
	/// Vertical counterpart of UpdateHorizontalScrolling, without paging or looping: drag with a
	/// rubber band, then drag decay and edge springs, and finally a scrollbar sync that runs
	/// whether or not the content moved.
	/// </summary>
	private void UpdateVerticalScrolling()
	{
		float boundsYMax = boundsObject.bounds.center.y + boundsObject.bounds.extents.y;
		float boundsYMin = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;
		float collYMax = collider.bounds.center.y + collider.bounds.extents.y;
		float collYMin = collider.bounds.center.y - collider.bounds.extents.y;
		
		if( ( boundsYMax - boundsYMin ) > ( collYMax - collYMin ) )
		{
			float verticalPos = listParent.transform.position.y;
			if( dragging )
			{
				Vector3 mousePos = MUISystem.instance.camera.ScreenToWorldPoint( InputEx.mousePosition );
				float vDiff = mousePos.y - initialMouseLoc.y;

				// The position is rebuilt from the press point every frame, so the rubber band
				// below never accumulates.
				listParent.transform.position = initialElementPosition + Vector3.up * vDiff;

				boundsObject.Update();
				boundsYMax = boundsObject.bounds.center.y + boundsObject.bounds.extents.y;
				boundsYMin = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;

				if( boundsYMax < collYMax )
				{
					// An overshoot d is shown as lerp(d, sqrt d, d); from 1 unit on this equals
					// sqrt d, so 4 units of overshoot show as 2.
					float boundsDiff = collYMax - boundsYMax;
					float newBoundsMaxY = collYMax - Mathf.Lerp( boundsDiff, Mathf.Sqrt( boundsDiff ), boundsDiff );
					listParent.transform.position = new Vector3( listParent.transform.position.x, listParent.transform.position.y + ( newBoundsMaxY - boundsYMax ), listParent.transform.position.z );
				}
				else if( boundsYMin > collYMin )
				{
					float boundsDiff = boundsYMin - collYMin;
					float newBoundsMinY = collYMin + Mathf.Lerp( boundsDiff, Mathf.Sqrt( boundsDiff ), boundsDiff );
					listParent.transform.position = new Vector3( listParent.transform.position.x, listParent.transform.position.y + ( newBoundsMinY - boundsYMin ), listParent.transform.position.z );
				}

				float deltaTime = MUISystem.UIDeltaTime;
				deltaTime *= MOBILE_SENSITIVITY_REDUCTION_FACTOR;
				scrollVel = ( ( mousePos.y - lastMouseLoc.y ) / deltaTime ) + ( scrollVel * ( SmoothingFrames - 1 ) / SmoothingFrames );
				lastMouseLoc = mousePos;
			}
			else
			{
				// update scroll velocity
				if( Mathf.Abs( scrollVel ) > 0.0f ) // apply drag to velocity
				{
					if( scrollVel > 0.0f )
					{
						scrollVel = scrollVel - ( scrollVel * linearDrag * MUISystem.UIDeltaTime ) - ( ( 1.0f / scrollVel ) * MUISystem.UIDeltaTime * invLinearDrag );
						scrollVel = Mathf.Max( 0.0f, scrollVel );
					}
					else
					{
						scrollVel = scrollVel - ( scrollVel * linearDrag * MUISystem.UIDeltaTime ) - ( ( 1.0f / scrollVel ) * MUISystem.UIDeltaTime * invLinearDrag );
						scrollVel = Mathf.Min( 0.0f, scrollVel );
					}
				}
				bool velocityZeroed = false;
				// A content top below the collider top means the content was pulled down past its
				// end, and the spring pushes it back up; the lower edge is the mirror case.
				if( boundsYMax < collYMax )
				{
					// apply spring force
					scrollVel += springForce * ( collYMax - boundsYMax ) * MUISystem.UIDeltaTime - ( scrollVel * springDampening * MUISystem.UIDeltaTime );
					if( scrollVel > 0.0f ) // zero out the pixels left to push
					{
						if( ( collYMax - boundsYMax ) < snappingThresh )
						{
							listParent.transform.position = new Vector3( listParent.transform.position.x, verticalPos + collYMax - boundsYMax, listParent.transform.position.z );
							velocityZeroed = true;
							scrollVel = 0.0f;
						}
					}
				}
				else if( boundsYMin > collYMin )
				{
					// apply spring force
					scrollVel += springForce * ( collYMin - boundsYMin ) * MUISystem.UIDeltaTime - ( scrollVel * springDampening * MUISystem.UIDeltaTime );
					if( scrollVel < 0.0f ) // zero out the pixels left to push
					{
						if( ( boundsYMin - collYMin ) < snappingThresh )
						{
							listParent.transform.position = new Vector3( listParent.transform.position.x, verticalPos + collYMin - boundsYMin, listParent.transform.position.z );
							velocityZeroed = true;
							scrollVel = 0.0f;
						}
					}
				}
				if( !velocityZeroed )
				{
					listParent.transform.position = new Vector3( listParent.transform.position.x, verticalPos + ( scrollVel * MUISystem.UIDeltaTime ), listParent.transform.position.z );
				}
			}
		}
		// Scrollbar sync: collYMin - boundsYMin, measured at the start of this frame, divided by
		// the overflow and clamped, so a value of 1 means the top.
		if( scrollbar != null )
		{
			bool activateScroll = false;
			
			float boundsHeight = boundsObject.bounds.extents.y * 2f;
			float mColHeight = collider.bounds.extents.y * 2f;
			
			if( boundsHeight > mColHeight )
			{
				scrollbar.SetScrollValue( Mathf.Clamp01( ( collYMin - boundsYMin ) / ( boundsHeight - mColHeight ) ), false );
				activateScroll = true;
			}
			
			// disable the button if the bounds are less than the scrolled m_collider's height
			if( scrollbarButton != null )
			{
				// Both the slider and its button are disabled when the content fits; if no button
				// was found, neither is touched.
				scrollbar.SetDisabled( !activateScroll );
				scrollbarButton.SetDisabled( !activateScroll );
			}
		}
	}

	private void OnDrawGizmos()
	{
	}

	// for right-to-left list scrolling
	private void MoveLeftMostElement() 
	{
		// Scans only the direct children of listParent by pivot x, keeping the smallest as the
		// element to move and the largest as the new anchor.
		Transform movedElem = null;
		float lowestX = Mathf.Infinity;
		float highestX = Mathf.NegativeInfinity;
		
		// find the left most object
		foreach( Transform t in listParent.transform ) 
		{
			if( t.position.x < lowestX ) 
			{
				movedElem = t;
				lowestX = t.position.x;
			}
			if( t.position.x > highestX ) 
			{
				highestX = t.position.x;
			}
		}
		// The element is moved to the far end using its own full width as the step, and assumes
		// every child has a collider.
		float moveDist = movedElem.collider.bounds.size.x;
		movedElem.position = new Vector3( highestX + moveDist, movedElem.position.y, movedElem.position.z );
		// Moves the cached bounds by the element's width rather than recomputing them;
		// callers call boundsObject.Update afterwards where they need exact values.
		boundsObject.bounds.center += new Vector3( moveDist, 0.0f, 0.0f );
	}

	// for left-to-right list scrolling
	private void MoveRightMostElement() 
	{
		Transform movedElem = null;
		float highestX = Mathf.NegativeInfinity;
		float lowestX = Mathf.Infinity;
		
		// find the right most object
		foreach( Transform t in listParent.transform ) 
		{
			if( t.position.x < lowestX ) 
			{
				lowestX = t.position.x;
			}
			if( t.position.x > highestX ) 
			{
				movedElem = t;
				highestX = t.position.x;
			}
		}
		// Mirror of MoveLeftMostElement: with children at 0, 2 and 4, each 2 wide, the one at 4
		// moves to 0 - 2 = -2, and the cached bounds shift left by 2.
		float moveDist = movedElem.collider.bounds.size.x;
		movedElem.position = new Vector3( lowestX - moveDist, movedElem.position.y, movedElem.position.z );
		boundsObject.bounds.center -= new Vector3( moveDist, 0.0f, 0.0f );
	}

    private bool isScrollable = true;
	/// <summary>
	/// Update and the wheel handler check this flag, so false freezes per-frame motion and wheel
	/// scrolling while other events are still handled.
	/// </summary>
	public void SetScrollable( bool scrollable )
	{
		isScrollable = scrollable;
	}

	/// <summary>
	/// True when the content is larger than the collider along the scroll axis, the same test the
	/// update methods make before moving anything.
	/// </summary>
	public bool HasEnoughElements()
	{
		bool hasEnoughElements = false;

		if( scrollDirection == MUIListDirection.Vertical )
		{
			float boundsYMax = boundsObject.bounds.center.y + boundsObject.bounds.extents.y;
			float boundsYMin = boundsObject.bounds.center.y - boundsObject.bounds.extents.y;
			float collYMax = collider.bounds.center.y + collider.bounds.extents.y;
			float collYMin = collider.bounds.center.y - collider.bounds.extents.y;

			hasEnoughElements = ( boundsYMax - boundsYMin ) > ( collYMax - collYMin );
		}
		else // scrollDirection == MUIListDirection.Horizontal
		{
			float boundsXMax = boundsObject.bounds.center.x + boundsObject.bounds.extents.x;
			float boundsXMin = boundsObject.bounds.center.x - boundsObject.bounds.extents.x;
			float collXMax = collider.bounds.center.x + collider.bounds.extents.x;
			float collXMin = collider.bounds.center.x - collider.bounds.extents.x;

			hasEnoughElements = ( boundsXMax - boundsXMin ) > ( collXMax - collXMin );
		}

		return hasEnoughElements;
	}
}
