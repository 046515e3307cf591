/*
 * One battle slot button, identified by type and index. Awake finds its child widgets by name, and
 * Start hides or blanks them. Each OnBattleSlotStateChanged message is checked against type and
 * index, and UpdateSlot redraws the slot from a matching state. Every frame, Update cross-fades
 * the unit image with the skill icon while the unit waits for input or animates. Clicks are sent
 * to DungeonManager as actions. Press and drag go to Dungeon except while the slot is animating or
 * ready outside the Move state.
 */
using UnityEngine;

public class UIButtonBattleSlot : MonoBehaviour
{
	public BattleSlotType 	type;
	public int 				index;

	/// <summary>
	/// The local y the slot tweens to while its unit animates. The slot returns to 0 afterwards.
	/// </summary>
	public float 			animPos = -30;
	public float			animDuration = 0.1f;
	
	/// <summary>
	/// Half the seconds since the last UpdateSlot, which resets it to 0.
	/// </summary>
	private float 			m_elapsedtime;
	private BattleSlotState state;
	private UITexture		image;
	private UIFilledSprite	maskImage;
	private UISprite 		lockImage;
	private GameObject 		ready;
	private UILabel 		text;
	private bool 			isAnim;

	private UILabel 		level;
	private UILabel 		count;
	private UISprite 		frame;
	private UISprite 		bg;
	private UILabel 		limit;
	private UITexture 		skillicon;
	private UISprite 		readyimage;
	
	private UISprite 		petclassicon;
	private UILabel 		petbonus;

	void Awake()
	{
		image = DSUtil.FindChild<UITexture>(gameObject, "Image");
		bg = DSUtil.FindChild<UISprite>(gameObject, "BG");
		maskImage = DSUtil.FindChild<UIFilledSprite>(gameObject, "MaskImage");
		lockImage = DSUtil.FindChild<UISprite>(gameObject, "LockImage");
		ready = DSUtil.FindChild(gameObject, "Ready");
		text = DSUtil.FindChild<UILabel>(gameObject, "Text");
		level = DSUtil.FindChild<UILabel>(gameObject, "Level");
		count = DSUtil.FindChild<UILabel>(gameObject, "Count");
		frame = DSUtil.FindChild<UISprite>(gameObject, "Frame");
		limit = DSUtil.FindChild<UILabel>(gameObject, "limit");
		skillicon = DSUtil.FindChild<UITexture>(gameObject, "skillicon");
		readyimage = DSUtil.FindChild<UISprite>(gameObject, "ReadyImage");
		
		petclassicon = DSUtil.FindChild<UISprite>(gameObject, "petclass");
		petbonus = DSUtil.FindChild<UILabel>(gameObject, "petbonus");
	}
	
	void Start()
	{
		if(lockImage != null) lockImage.gameObject.SetActive(false);
		
		if(image != null) image.gameObject.SetActive(false);
		if(bg != null) bg.gameObject.SetActive(true);
		if(maskImage != null) maskImage.gameObject.SetActive(false);
		
		if(ready != null) ready.SetActive(false);
		
		if(text != null) text.text = string.Empty;
		if(level != null) level.text = string.Empty;
		if(count != null) count.text = string.Empty;
		if(limit != null) limit.text = string.Empty;
		if(skillicon != null) skillicon.gameObject.SetActive(false);
		
		if(petclassicon != null) petclassicon.gameObject.SetActive(false);
		if(petbonus != null) petbonus.text = string.Empty;
	}

	void Update()
	{
		m_elapsedtime += Time.deltaTime / 2f;
		
		if(skillicon != null && state != null && state.unit != null
			&& (state.unit.isWaitingInput || state.unit.isAnimating)
			&& state.unit.skillicon != null)
		{
			// The fractional part times 4 gives a phase from 0 to 4, and each quarter lasts 0.5 s.
			// The image is full, then fades out, stays hidden, then fades in. For example, 0.6
			// gives phase 2.4, so the image alpha is 0 and the skill icon is fully shown.
			float t = m_elapsedtime;
			t -= Mathf.Floor(t);
			t *= 4f;
			
			if(t < 1f)
				image.alpha = 1f;
			else if(t < 2f)
				image.alpha = 2f - t;
			else if(t < 3f)
				image.alpha = 0f;
			else
				image.alpha = t - 3f;

			skillicon.alpha = 1f - image.alpha;		
		}
		else
		{
			// Outside the cross-fade, the image is fully shown and the skill icon is hidden.
			image.alpha = 1f;
			if(skillicon)
				skillicon.alpha = 0f;
		}
	}

	void UpdateSlot()
	{
		if(this.state == null) return;

		BattleSlotState state = this.state;
		
		if(lockImage != null) lockImage.gameObject.SetActive(state.isLocked);
		if(limit != null) limit.gameObject.SetActive(state.isLocked);
		
		if(image != null) image.gameObject.SetActive(!state.isLocked);
		if(skillicon != null) skillicon.gameObject.SetActive(!state.isLocked);
		if(maskImage != null) maskImage.gameObject.SetActive(!state.isLocked);
		
		if(petbonus != null)
		{
			// The bonus is shown only above 100, so 120 shows green "120%".
			if(state.unit != null && state.unit.petbonus > 100)
			{
				petbonus.text = "[00ff00]" + state.unit.petbonus.ToString() + "%";
			}
			else
			{
				petbonus.text = string.Empty;
			}
		}
		
		// A unit with a texture gets the full render. An empty or locked slot takes the else
		// branch.
		if(state.unit != null && state.unit.texture)
		{
			if(frame != null) frame.gameObject.SetActive(true);
			
			if(image != null)
			{
				Texture tex = state.unit == null ? null : state.unit.texture;
				if(tex == null)
				{
					image.gameObject.SetActive(false);
				}
				else
				{
					image.mainTexture = tex;
					image.MakePixelPerfect();
				}
			}
			
			if(skillicon != null)
			{
				Texture tex = state.unit == null ? null : state.unit.skillicon;
				if(tex == null)
				{
					skillicon.gameObject.SetActive(false);
				}
				else
				{
					skillicon.mainTexture = tex;
					skillicon.MakePixelPerfect();
				}
			}
			
			if(bg != null)
			{
				// Any grade other than these four leaves the sprite unchanged.
				switch(state.unit.itemgrade)
				{
					case DS_ServerClient.ItemGrade.COMMON:
						bg.spriteName = "ICON_BG_N_01";
						break;
						
					case DS_ServerClient.ItemGrade.RARE:
						bg.spriteName = "ICON_BG_R_01";
						break;
						
					case DS_ServerClient.ItemGrade.LEGEND:
						bg.spriteName = "ICON_BG_L_01";
						break;
						
					case DS_ServerClient.ItemGrade.UNIQUE:
						bg.spriteName = "ICON_BG_U_01";
						break;
				}
			}
			
			if(maskImage != null)
			{
				if(state.unit != null && state.unit.maxCoolTime > 0)
				{
					// The mask fills with the cooldown ratio: 3 of 4 tweens to 0.75 over 0.2 s. A
					// ratio of 1 or more snaps the mask full, and no maximum cooldown clears it.
					float percentage = (float)state.unit.curCoolTime/(float)state.unit.maxCoolTime;
					if(percentage >= 1)
					{
						TweenFilledSprite.Begin(maskImage.gameObject, 0f, 1f);
					}
					else
					{
						TweenFilledSprite.Begin(maskImage.gameObject, 0.2f, percentage);
					}
				}
				else
				{
					TweenFilledSprite.Begin(maskImage.gameObject, 0f, 0f);
				}
			}

			
			// Other slots are ready only when the unit awaits input and its cooldown is zero.
			// Player slots ignore the cooldown.
			bool isready = state.unit.isWaitingInput && 0 == state.unit.curCoolTime;
			if(type == BattleSlotType.PLAYER)
			{
				isready = state.unit.isWaitingInput;
			}

			if(ready != null)
			{
				ready.SetActive(isready);
				
				if(readyimage != null && type == BattleSlotType.PET)
				{
					// The pet ready label switches its sprite while DP skill selection is on.
					if(DungeonManager.Instance.m_selectingdpskill)
					{
						readyimage.spriteName = "font_dpskill_001";
					}
					else
					{
						readyimage.spriteName = "font_skill_001";
					}
					readyimage.MakePixelPerfect();
				}
			}
			
			if(text != null)
			{
				text.text = state.text;
			}
			
			// isAnim records the last applied state, so the tween starts only when isAnimating
			// changes and is not restarted on every update.
			if(isAnim != state.unit.isAnimating)
			{
				Vector3 pos = transform.localPosition;
				if(state.unit.isAnimating)
				{
					pos = new Vector3(pos.x, animPos, pos.z);
					TweenPosition.Begin(gameObject, animDuration, pos);
				}
				else
				{
					pos = new Vector3(pos.x, 0f, pos.z);
					TweenPosition.Begin(gameObject, animDuration, pos);
				}
				isAnim = state.unit.isAnimating;
			}
			
			if(level != null)
			{
				level.text = "Lv." + state.unit.level;
			}
			
			if(count != null)
			{
				count.text = state.unit.curCount.ToString();
			}
			
			if(petclassicon != null)
			{
				petclassicon.gameObject.SetActive(state.unit.showpetclassicon);
				petclassicon.spriteName = DSUtil.ClassSprName(state.unit.petclass);
			}
		}
		else
		{
			if(image)
				image.gameObject.SetActive(false);
				
			if(maskImage)
				maskImage.gameObject.SetActive(false);
				
			if(ready)
				ready.SetActive(false);
			
			if(text)
			{
				// A locked empty slot still shows its text.
				if(state.isLocked)
					text.text = state.text;
				else
					text.text = string.Empty;
			}

			if(limit != null && state.unit != null)
			{
				limit.text = state.unit.limit;
			}
			
			if(level)
				level.text = string.Empty;
			if(count)
				count.text = string.Empty;
				
			if(bg != null)
			{
				bg.spriteName = "ICON_BG_N_01";
			}
			
			if(petclassicon != null)
			{
				petclassicon.gameObject.SetActive(false);
			}
		}
		
		// Restarts the cross-fade cycle at the full image.
		m_elapsedtime = 0f;
	}
	
	public void OnBattleSlotStateChanged(BattleSlotState _state)
	{
		// The message goes to every slot, and only the one with the same type and index takes the
		// state.
		if(_state.type == type && _state.index == index)
		{
			this.state = _state;
			UpdateSlot();
		}
	}
	
	void OnClick()
	{
		// Clicks count only while the unit awaits input. The slot's index is sent to the handler
		// for its type.
		if(state == null || state.unit == null || !state.unit.isWaitingInput) return;
		
		switch(type)
		{
			case BattleSlotType.PLAYER:
				DungeonManager.Instance.SendMessage("OnPlayerAction", index, SendMessageOptions.DontRequireReceiver);
				break;
				
			case BattleSlotType.FRIEND:
				DungeonManager.Instance.SendMessage("OnFriendAction", index, SendMessageOptions.DontRequireReceiver);
				break;
				
			case BattleSlotType.PET:
				DungeonManager.Instance.SendMessage("OnPetAction", index, SendMessageOptions.DontRequireReceiver);
				break;
				
			case BattleSlotType.ITEM:
				DungeonManager.Instance.SendMessage("OnItemAction", index, SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	void OnPress(bool down)
	{
		// "Animating" also covers a unit that is ready (awaiting input with zero cooldown).
		bool animating = false;
		if(state != null && state.unit != null)
			 animating = state.unit.isAnimating || (state.unit.isWaitingInput && 0 == state.unit.curCoolTime);
		
		// 애니메이션이 아닐 때 또는 이동중일 때만 적용
		if(Dungeon.Instance.m_currentstate == DungeonState.Move || !animating)
			Dungeon.Instance.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnDrag(Vector2 delta)
	{
		// The same rule as OnPress, applied to drag deltas.
		bool animating = false;
		if(state != null && state.unit != null)
			 animating = state.unit.isAnimating || (state.unit.isWaitingInput && 0 == state.unit.curCoolTime);
		
		// 애니메이션이 아닐 때 또는 이동중일 때만 적용
		if(Dungeon.Instance.m_currentstate == DungeonState.Move || !animating)
			Dungeon.Instance.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}

}
