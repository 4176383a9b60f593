/*
 * Drives one card tile bound to a CardData and turns touches into picker callbacks. Assigning
 * cardData fills the mana, name and optional damage and health labels, colours the name by grade
 * and picks the background sprite; assigning null hides those groups. The selected and deleteMode
 * flags only change sprite alpha, but clicked reads them: the first click selects the tile and
 * reports cardChecked to the picker, and a later click reports cardPicked. The picker must be
 * assigned before the first click. pressWhenTouched and deleteWhenTouched hit-test a position
 * against rectangles built from local positions and sprite sizes.
 */
using UnityEngine;

public class CardButton : MonoBehaviour {
	public UILabel manaLabel;
	public GameObject manaObject;
	public UILabel nameLabel;

	public UILabel healthLabel;
	public GameObject healthObject;

	public UILabel damageLabel;
	public GameObject damageObject;

	public UISprite cardBgSprite;

	public UISprite bgSprite;
	public UISprite selectSprite;
	public UISprite selectBGSprite;
	public UISprite deleteSprite;
	
	/// <summary>
	/// Set to white in Awake; subclasses use it to restore the background colour.
	/// </summary>
	protected Color buttonColor;

	CardData mCardData;
	bool mSelected;
	bool mDeleteMode;

	protected CardPicker mPicker;

	/// <summary>
	/// Damage and health are filled only when their labels are assigned. With null, the mana,
	/// damage and health objects are hidden, but the label texts keep their old values.
	/// </summary>
	public virtual CardData cardData
	{
		get {
			return mCardData;
		}
		set {
			mCardData = value;
			if (value != null) {
				manaObject.SetActive(true);
				manaLabel.text = mCardData.manaCost.ToString();
				nameLabel.text = mCardData.name;
				nameLabel.color = Utility.gradeColor(mCardData.gradeType);

				// The sprite name is the card index as text, so index 12 selects sprite "12".
				cardBgSprite.spriteName = cardData.index.ToString();


				if (damageLabel != null) {
					damageObject.SetActive(true);
					damageLabel.text = mCardData.damage.ToString();
				}

				if (healthLabel != null) {
					healthObject.SetActive(true);
					healthLabel.text = mCardData.health.ToString();
				}
			}
			else {
				manaObject.SetActive(false);

				if (damageObject != null) {
					damageObject.SetActive(false);
				}

				if (healthObject != null) {
					healthObject.SetActive(false);
				}
			}
		}
	}

	public bool selected
	{
		get {
			return mSelected;
		}
		set {
			mSelected = value;
			if (selectSprite != null) {
				selectSprite.alpha = mSelected ? 1f : 0f;
				// The background selection sprite follows the selection sprite's alpha. It is only
				// updated when selectSprite is assigned.
				selectBGSprite.alpha = selectSprite.alpha;
			}
		}
	}

	public bool deleteMode
	{
		get {
			return mDeleteMode;
		}
		set {
			mDeleteMode = value;
			if (deleteSprite != null) {
				deleteSprite.alpha = mDeleteMode ? 1f : 0f;
			}
		}
	}

	/// <summary>
	/// Going through the setters, not the fields, so the selection and delete sprites start hidden.
	/// </summary>
	void Awake () {
		buttonColor = Color.white;
		selected = false;
		deleteMode = false;
	}

	public Vector3 area
	{
		get {
			// Width and height of the background sprite with z = 0. Both hit tests treat this as
			// the full size of the box.
			return new Vector3(bgSprite.width, bgSprite.height);
		}
	}

	public CardPicker picker
	{
		set {
			mPicker = value;
		}
	}

	/// <summary>
	/// Only the release (false) acts, so a press-down alone does nothing.
	/// </summary>
	public void OnPress(bool _isDown)
	{
		if (_isDown == false) {
			clicked();
		}
	}

	/// <summary>
	/// Delete mode swallows clicks. A selected tile stays selected after cardPicked, so each
	/// further click picks the card again.
	/// </summary>
	protected virtual void clicked()
	{
		if (mDeleteMode == true) {
			return;
		}
		
		if (selected == false) {
			selected = true;
			mPicker.cardChecked(mCardData);
		}
		else {
			if (mPicker != null) {
				mPicker.cardPicked(mCardData);
			}
		}
	}

	/// <summary>
	/// Box centred on the tile's local position, with inclusive edges: a tile at x = 100 and width
	/// 200 spans 0..200, so x = 200 still hits. A hit goes through OnPress(false), the same path as
	/// a real release.
	/// </summary>
	public bool pressWhenTouched(Vector3 _pos)
	{
		Vector3 _posInScene = base.gameObject.transform.localPosition;
		Vector3 _half = this.area * 0.5f;
		
		bool _touched = true;
		if (_posInScene.x - _half.x > _pos.x) {
			_touched = false;
		}
		if (_posInScene.x + _half.x < _pos.x) {
			_touched = false;
		}
		if (_posInScene.y - _half.y > _pos.y) {
			_touched = false;
		}
		if (_posInScene.y + _half.y < _pos.y) {
			_touched = false;
		}
		
		if (_touched) {
			OnPress(false);
		}
		
		return _touched;
	}

	public bool deleteWhenTouched(Vector3 _pos)
	{
		// The delete box is the tile position plus the delete sprite's own local offset, sized by
		// that sprite. It only reports a hit and triggers no click.
		Vector3 _posInScene = base.gameObject.transform.localPosition + deleteSprite.transform.localPosition;
		Vector3 _size = new Vector3(deleteSprite.width, deleteSprite.height);
		Vector3 _half = _size * 0.5f;
		
		bool _touched = true;
		if (_posInScene.x - _half.x > _pos.x) {
			_touched = false;
		}
		if (_posInScene.x + _half.x < _pos.x) {
			_touched = false;
		}
		if (_posInScene.y - _half.y > _pos.y) {
			_touched = false;
		}
		if (_posInScene.y + _half.y < _pos.y) {
			_touched = false;
		}
		
		return _touched;
	}
}
