/*
 * Shows a long vertical list using a small fixed pool of row objects. The constructor builds a
 * soft-clipped UIPanel, one row more than fits the height, and a hidden click-guard panel. Update,
 * called each frame with the pointer position, turns presses, drags, wheel and release momentum
 * into scrollPos. ForceUpdate then places the rows from scrollPos and hands each one its data
 * through columnRenderer, but only when the first visible index changes. After replacing the data,
 * call UpdateDataSource so the scroll bound and the rows are refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class DornetroListView {

	private const bool momentumScrollEnabled = true;
	private const int momentumAverageNums = 5;

	private GameObject placeHolder;
	public GameObject gameObject;
	private string objectName;
	private UIPanel uiPanel;
	private int layer;
	private List<GameObject> viewColumnObjects;
	private Rect rect;
	private float columnHeight;
	
	public System.Action< IDataSource, int, GameObject > columnRenderer;
	public List<IDataSource> datas;
	private float baseY;

	private GameObject clickGuardObject;
	/// <summary>
	/// Always holds momentumAverageNums recent frame deltas; ClearMomentumBuffer refills it with
	/// zeros, so the Dequeue in Update never meets an empty queue.
	/// </summary>
	private Queue<float> momentum_y_velocityHistories = new Queue<float>();
	private float momentum_y = 0;
	private float momentum_y_damping = 0.95f;
	private float scrollPos = 0f;
	private float scrollBottom = -1;
	private bool scrollable = true;
	public bool isDragging = false;
	private Vector2 latestMousePos;
	private int latestColumnIndex = -1;

	// header
	private float headerHeight = 0;
	private GameObject headerViewObject = null;

	public DornetroListView(GameObject placeHolder, string objectName, Rect rect, float columnHeight, System.Action< IDataSource, int, GameObject > columnRenderer, List<IDataSource> datas, int layer = 0)
	{
		this.placeHolder = placeHolder;
		// Stored with its corner at the bottom left, so rect.Contains tests a box centered on the
		// given point: a 720 by 1120 rect at 0,0 becomes -360,-560. The panel itself goes at the
		// original center.
		this.rect = new Rect(rect.x - (rect.width / 2), rect.y - (rect.height / 2), rect.width, rect.height);

		this.objectName = objectName;
		this.columnHeight = columnHeight;
		this.columnRenderer = columnRenderer;
		this.datas = datas;
		this.layer = layer;    

		this.gameObject = new GameObject(objectName);
		this.gameObject.layer = layer;
		this.gameObject.transform.parent = placeHolder.transform;
		this.gameObject.transform.localScale = Vector3.one;
		this.gameObject.AddComponent<UIPanel>();
		this.gameObject.transform.localPosition = new Vector3(rect.x , rect.y);
		this.uiPanel = this.gameObject.GetComponent<UIPanel>();
		this.uiPanel.depth = 1;
		this.uiPanel.clipping = UIDrawCall.Clipping.SoftClip;

		// viewColumnObjects
		viewColumnObjects = new List<GameObject>();
		// A scrolled list shows part of a row at each edge: height 1000 with rows of 120 gives
		// ceil(8.33) + 1 = 10 rows.
		var n = (int)System.Math.Ceiling(rect.height / columnHeight) + 1;

		// Center of the top row, measured from the panel center: 1000 / 2 - 120 / 2 = 440.
		baseY = (rect.height / 2) - (columnHeight / 2);

		for (int i = 0; i < n; i++) {
			GameObject g = new GameObject(this.objectName + "_" + i);
			g.layer = layer;
			g.transform.parent = this.gameObject.transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = new Vector3(0, baseY + (-columnHeight * i));
			viewColumnObjects.Add(g);
		}

		UpdateScrollBottom();
		ClearMomentumBuffer();

		// clickGuard
		clickGuardObject = new GameObject(objectName + "clickGuard");
		clickGuardObject.layer = layer;
		clickGuardObject.transform.parent = placeHolder.transform;
		clickGuardObject.transform.localScale = Vector3.one;
		clickGuardObject.AddComponent<UIPanel>();
		UIPanel cgPanel = clickGuardObject.GetComponent<UIPanel>();
		cgPanel.depth = 500;
		
		GameObject clickGuardSprObject = new GameObject(objectName + "clickGuardSpr");
		clickGuardSprObject.layer = layer;
		clickGuardSprObject.transform.parent = clickGuardObject.transform;
		clickGuardSprObject.transform.localScale = Vector3.one;
		clickGuardSprObject.AddComponent<UISprite>();
		
		UISprite sprite = clickGuardSprObject.GetComponent<UISprite>();
		sprite.depth = 500;
		// The guard's 720 by 1120 collider sits on a depth 500 panel, above the list's depth 1;
		// Update turns it on only while momentum is running.
		sprite.SetRect(0,0,720,1120);
		NGUITools.AddWidgetCollider(clickGuardSprObject);
		BoxCollider bc = clickGuardSprObject.GetComponent<BoxCollider>();
		bc.center = Vector3.zero;
		bc.size = new Vector2(720,1120);

		clickGuardSprObject.transform.localPosition = new Vector3(0, 0, 0);
		clickGuardObject.SetActive(false);

		ForceUpdate();
	}
		
	public static DornetroListView HelperFactory20140911(GameObject placeHolder, Rect rect, float columnHeight, List<IDataSource> datas, System.Action< IDataSource, int, GameObject > columnRenderer, int layer = 0)
	{
		GameObject listViewContent = placeHolder.transform.Find("_columnTemplate").gameObject;
		listViewContent.SetActive(false);

		// Gives each pool row one clone of the hidden _columnTemplate child, named content. The
		// clone is made on first use and reused after that. It is hidden when the row has no data;
		// otherwise it goes to the caller's renderer.
		return new DornetroListView(placeHolder, "listView", rect, columnHeight, (_data, index, gameObject) => {
				const string NAME = "content";
				GameObject content;
				if (gameObject.transform.Find("content") == null) {
					content = Object.Instantiate(listViewContent) as GameObject;
					content.name = NAME;
					content.transform.parent = gameObject.transform;
					content.transform.localScale = Vector3.one;
					content.transform.localPosition = Vector3.one;
				} else {
					content = gameObject.transform.Find("content").gameObject;
				}
				if (_data == null) {
					content.SetActive(false);
					return;
				}
				content.SetActive(true);
				columnRenderer(_data, index, content);
			}
			, datas
			, layer
		);
	}
	
	public void UpdateScrollBottom()
	{
		// 30 rows of 120 in a height of 1000 give 2600. 5 rows give -400, clamped to 0 with
		// scrolling off, which makes Update return at once.
		scrollBottom = datas.Count * columnHeight - rect.height;
		if(scrollBottom < 0)
		{
			scrollBottom = 0;
			scrollable = false;
		}else{
			scrollable = true;
		}
	}

	public void UpdateDataSource(List<IDataSource> datas)
	{
		this.datas = datas;
		UpdateScrollBottom();
		// A shorter list pulls the offset back inside its new range, as a scroll would.
		if (scrollPos > scrollBottom + headerHeight)
		{
			scrollPos = scrollBottom + headerHeight;
		}
		ForceUpdate(true);
	}
	
	private void ClearMomentumBuffer()
	{
		momentum_y_velocityHistories.Clear();
		for (int i = 0; i < momentumAverageNums; ++i)
		{
			momentum_y_velocityHistories.Enqueue(0f);
		}
	}
	
	public void Update(Vector3 mousePos)
	{
		Update (new Vector2(mousePos.x,mousePos.y));
	}
	
	public void Update(Vector2 mousePos)
	{
		if(!scrollable){
			return;
		}

		float scrollX = 0;

		clickGuardObject.SetActive(momentum_y != 0);

		// A press anywhere stops momentum and clears the history, but only a press inside rect
		// starts a drag.
		if (Input.GetMouseButtonDown(0))
		{
			if(rect.Contains(mousePos)){
				isDragging = true;
			}
			latestMousePos = mousePos;
			
			ClearMomentumBuffer();
			if (momentum_y != 0) momentum_y = 0;
		}
		
		if(rect.Contains(mousePos)){
			scrollX += Input.GetAxis("Mouse ScrollWheel") * 30;
		}

		if (isDragging)
		{
			// While dragging, the pointer delta replaces any wheel amount; moving the pointer up
			// raises scrollPos.
			scrollX = mousePos.y - latestMousePos.y;
			latestMousePos = mousePos;
			
			momentum_y_velocityHistories.Dequeue();
			momentum_y_velocityHistories.Enqueue(scrollX);
		}
		
		if (isDragging && Input.GetMouseButtonUp(0))
		{
			isDragging = false;
			momentum_y = 0f;
			foreach (var h in momentum_y_velocityHistories)
			{
				momentum_y += h;
			}
			// Momentum is the mean of the last five frame deltas: 10, 12, 8, 10, 10 give 50 / 5 =
			// 10.
			momentum_y /= momentumAverageNums;
		}
		
		if(momentum_y != 0)
		{
			momentum_y *= momentum_y_damping;
			// Decays 5% per frame and stops below 0.8; starting from 10, that takes about 50
			// frames.
			if(System.Math.Abs(momentum_y) < 0.8f) momentum_y = 0;
			scrollX += momentum_y;
		}

		if (scrollX == 0) return;
		
		// Clamped to 0 up to scrollBottom + headerHeight, so the header height adds to the scroll
		// range.
		scrollPos += scrollX;
		if (scrollPos < 0)
		{
			scrollPos = 0;
		}
		if (scrollPos > scrollBottom + headerHeight)
		{
			scrollPos = scrollBottom + headerHeight;
		}
		ForceUpdate();
	}
	
	public void ForceUpdate(bool forceWithColumn = false)
	{
		bool isHeader = false;
		float headerY = 0;
		if(headerViewObject != null){
			headerY = rect.height / 2 - headerHeight / 2;
			// While any of the header is visible, the rows hang just below it and show data from
			// index 0.
			isHeader = scrollPos < headerHeight;
			headerViewObject.transform.localPosition = new Vector3(0, headerY + scrollPos);
		}

		for (int i = 0; i < viewColumnObjects.Count; i++) {
			var g = viewColumnObjects[i];
			if(!isHeader){
				// The remainder shifts the rows and the quotient picks the first index. With no
				// header, rows of 120 and scrollPos 250, the offset is 10 and the index is 2, so
				// row 0 sits at baseY + 10 showing datas[2].
				g.transform.localPosition = new Vector3(0, baseY + (-columnHeight * i) + ((scrollPos-headerHeight) % columnHeight));
			}else{
				g.transform.localPosition = new Vector3(0, baseY - headerHeight + (-columnHeight * i) + scrollPos);
			}
		}

		var newColumnIndex = (int)((scrollPos-headerHeight) / columnHeight);
		if(isHeader) newColumnIndex = 0;
		// Rows past the end of datas get null. Changed content shows only when the index moves or
		// forceWithColumn is true.
		if(forceWithColumn || latestColumnIndex != newColumnIndex){
			int n = -1;
			foreach (GameObject g in viewColumnObjects) {
				n++;
				if (n + newColumnIndex >= datas.Count) {
					columnRenderer(null, n + newColumnIndex, g);
				}else{
					columnRenderer(datas[n + newColumnIndex], n + newColumnIndex, g);
				}
			}
			latestColumnIndex = newColumnIndex;
		}
	}
	
	public void SetHeaderView(GameObject headerViewObject, float headerHeight)
	{
		this.headerHeight = headerHeight;
		// The header moves into the list panel; ForceUpdate(false) repositions it but re-renders
		// rows only if the index changed.
		this.headerViewObject = headerViewObject;
		headerViewObject.layer = layer;
		headerViewObject.transform.parent = gameObject.transform;
		headerViewObject.transform.localScale = Vector3.one;
		ForceUpdate (false);
	}

	public void SetBackgroundSprite(UIAtlas atlas, string spriteName)
	{
		GameObject backgroundObject = new GameObject (objectName + "_background");
		backgroundObject.transform.parent = gameObject.transform;
		backgroundObject.transform.localScale = Vector3.one;
		backgroundObject.transform.localPosition = Vector3.one;
		backgroundObject.AddComponent<UISprite>();
		
		UISprite sprite = backgroundObject.GetComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.width = (int)rect.width;
		sprite.height = (int)rect.height;
	}

	public void Hide()
	{
		// The click guard is also parented to placeHolder, so it hides and shows with the list.
		placeHolder.SetActive(false);
	}

	public void Show()
	{
		placeHolder.SetActive(true);
	}
}
