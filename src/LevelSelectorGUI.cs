/*
 * Shows a paged grid of level selectors and starts the chosen level. Start calls UpdateUI, which
 * fills the selector slots for the current page from levelList, works out each level's locked
 * state from values kept in PermanentData, and hides slots past the end of the list. Every frame,
 * Update swaps button and selector textures while the mouse button is held over them. HandlePress
 * then acts on a mouse release: it loads an unlocked level, shows an unlock hint for a locked one,
 * changes page and calls UpdateUI again, or returns to the menu.
 */
using UnityEngine;

public class LevelSelectorGUI : MonoBehaviour {

	[System.Serializable]
	public class LevelSelector {
		/// <summary>
		/// Per-level settings edited in the inspector; for every level after the first, locked is
		/// overwritten by UpdateUI each time that level's page is drawn.
		/// </summary>
		public int			levelNumber				= 0;
		public string		levelName;
		public bool			locked;
		public int			minRequiredScore		= 0;
	};

	[System.Serializable]
	public class SelectorUI {
		public GUITexture	bg;
		public GUIText		levelText;
		public GUIText		scoreText;
		public GUIText		scoreShadowText;
		public GUITexture	lockIcon;
	};

	public LevelSelector[] levelList;
	public SelectorUI[] selectors;

	private PermanentData pd;

	private int page = 0;
	private int pressedSelectorIndex = -1;

	public AudioClip clickSFX;

	public GUITexture	prevButton;
	public GUITexture	nextButton;
	public GUITexture	homeButton;

	public Texture2D selectorNormalTexture;
	public Texture2D selectorPressedTexture;
	
	public Texture2D prevButtonNormalTexture;
	public Texture2D prevButtonPressedTexture;
	public Texture2D nextButtonNormalTexture;
	public Texture2D nextButtonPressedTexture;
	public Texture2D homeButtonNormalTexture;
	public Texture2D homeButtonPressedTexture;

	void Start() {
		UpdateUI();
	}
	
	void UpdateUI() {
		pd = PermanentData.GetInstance();

		if (page == 0)
			prevButton.enabled = false;
		else
			prevButton.enabled = true;

		// The last page index is (levelList.Length - 1) / 8, so paging assumes eight selectors per page.
		if (page == (levelList.Length - 1) / 8)
			nextButton.enabled = false;
		else
			nextButton.enabled = true;

		// Slot range for this page; with 8 selectors, page 1 covers levels 8 to 15 and stops early
		// at the end of levelList.
		int i = page * selectors.Length;
		for (; i < (page + 1) * selectors.Length; ++i) {
			if (i >= levelList.Length)
				break;

			LevelSelector levelInfo = levelList[i];
			SelectorUI selector = selectors[i % selectors.Length];

			selector.bg.enabled = true;
			selector.levelText.enabled = true;
			selector.scoreShadowText.enabled = true;
			selector.scoreText.enabled = true;

			selector.levelText.text = levelInfo.levelName;

			if (i > 0) {					
				// A level is unlocked only when the previous level is marked complete and its
				// stored score reaches this level's minRequiredScore. Keys are built from
				// levelNumber, so level number 3 reads "3_complete" and "3_score". A missing
				// previous score counts as 500 here.
				bool completed = pd.GetBooleanValue(levelList[i - 1].levelNumber + "_complete", false);
				int score = pd.GetIntegerValue(levelList[i - 1].levelNumber + "_score", 500);
				bool locked = !(completed && (score >= levelList[i].minRequiredScore));

				// Stored so HandlePress can choose between loading the level and showing the
				// unlock hint.
				levelList[i].locked = locked;

				if (locked) {
					selector.lockIcon.enabled = true;
					selector.scoreText.text = string.Empty;
					selector.scoreShadowText.text = string.Empty;
				}
				else {
					selector.lockIcon.enabled = false;
					selector.scoreText.text = pd.GetIntegerValue(levelList[i].levelNumber + "_score", 0).ToString();
					selector.scoreShadowText.text = selector.scoreText.text;
				}
			}
			else {
				// The first level in the list is always shown unlocked.
				selector.lockIcon.enabled = false;
				selector.scoreText.text = pd.GetIntegerValue(levelList[i].levelNumber + "_score", 0).ToString();
				selector.scoreShadowText.text = selector.scoreText.text;
			}
		}
			
		// Hides the unused slots on a short last page. With 8 selectors and 11 levels on page 1,
		// the loop stops at i = 11 and 11 % 8 = 3, so slots 3 to 7 are hidden. A full page leaves
		// i % 8 at 0 and hides nothing.
		i %= selectors.Length;
		if (i > 0) {
			for (; i < selectors.Length; ++i) {
				selectors[i].bg.enabled = false;
				selectors[i].levelText.enabled = false;
				selectors[i].lockIcon.enabled = false;
				selectors[i].scoreShadowText.enabled = false;
				selectors[i].scoreText.enabled = false;
			}
		}
	}
	
	void Update() {
		// Visual feedback only; the selection itself happens on mouse release in HandlePress.
		for (int i = 0; i < selectors.Length; ++i) {
			if (Input.GetMouseButton(0) && selectors[i].bg.HitTest(Input.mousePosition)) {
				selectors[i].bg.texture = selectorPressedTexture;
				pressedSelectorIndex = i;
			}
			else {
				selectors[i].bg.texture = selectorNormalTexture;
				pressedSelectorIndex = -1;
			}
		}

		if (homeButton != null) {
			if (Input.GetMouseButton(0) && homeButton.HitTest(Input.mousePosition)) {
				homeButton.texture = homeButtonPressedTexture;
			}
			else {
				homeButton.texture = homeButtonNormalTexture;
			}
		}

		if (prevButton != null) {
			if (Input.GetMouseButton(0) && prevButton.HitTest(Input.mousePosition)) {
				prevButton.texture = prevButtonPressedTexture;
			}
			else {
				prevButton.texture = prevButtonNormalTexture;
			}
		}
		
		if (nextButton != null) {
			if (Input.GetMouseButton(0) && nextButton.HitTest(Input.mousePosition)) {
				nextButton.texture = nextButtonPressedTexture;
			}
			else {
				nextButton.texture = nextButtonNormalTexture;
			}
		}

		HandlePress();
	}
	
	void HandlePress() {
		for (int i = 0; i < selectors.Length; ++i) {

			// Checking bg.enabled keeps hidden slots on a short last page from reacting.
			if (Input.GetMouseButtonUp(0) && selectors[i].bg.enabled && selectors[i].bg.HitTest(Input.mousePosition)) {
				AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);

				// Maps the slot back to a level: page 1, slot 2 with 8 selectors gives level index
				// 10.
				int selectedLevelIndex = i + page * selectors.Length;
				LevelSelector selectedSelector = levelList[selectedLevelIndex];

				if (selectedSelector.locked) {
					string previousLevelName = levelList[selectedLevelIndex - 1].levelName;
					Subtext.GetInstance().Display(string.Format("Requires at least {0} score in {1} to unlock.", selectedSelector.minRequiredScore, previousLevelName), 2.0f);
				}
				else {
					// The menu music object, which MainMenuGUI keeps alive across scene loads, is
					// removed before the level loads.
					DestroyImmediate(GameObject.FindGameObjectWithTag("MenuMusic"));
					AutoFade.LoadLevel(selectedSelector.levelName, 0.2f, 0.2f, Color.black);
				}
			}
		}
		
		// The else-if chain lets at most one of the prev, next and home buttons act per release.
		if (Input.GetMouseButtonUp(0) && prevButton.HitTest(Input.mousePosition)) {
			AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);
			page = Mathf.Max(0, page - 1);
			UpdateUI();
		}
		else if (Input.GetMouseButtonUp(0) && nextButton.HitTest(Input.mousePosition)) {
			AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);
			// Clamped to the last page; 11 levels give (11 - 1) / 8 = 1.
			page = Mathf.Min(page + 1, (levelList.Length - 1) / 8);
			UpdateUI();
		}
		else if (Input.GetMouseButtonUp(0) && homeButton.HitTest(Input.mousePosition)) {
			AudioSource.PlayClipAtPoint(clickSFX, Input.mousePosition);
			DestroyImmediate(GameObject.FindGameObjectWithTag("MenuMusic"));
			AutoFade.LoadLevel("Menu", 0.1f, 0.1f, Color.black);
		}
	}
}
