using UnityEngine;
using UnityEngine.UI;
using spherequest.helper;
using spherequest.common.scoreboard;
using spherequest.common;

public class ShowStars : MonoBehaviour {

	public CharacterType characterType;
	private Text btntext;
	private Button btnLevel;


	public Image Button;
	public Image filledStarsBar;
	public Image emptyStarsBar;

	public string level;
	[ReadOnly]	public int starsAmount;
	public string caption;

	public bool isAccessible;

	[ReadOnly]	public Color colourLevel = new Color(85f/255f, 189f/255f, 103f/255f);
	[ReadOnly]	public Color colourStory = new Color(254f/255f, 138f/255f, 3f/255f);
	[ReadOnly]	public Color colourInactive = new Color(116f/255f, 115f/255f, 115f/255f);

	public bool isStory;

	[Range(1,14)]
	public int levelIndexNumber = 1;

	public ChangeToScene ChangeScene;
	// Use this for initialization
	void Start () {

		ScoreBoard scoreboard = GameMain.Instance.ScoreBoard;
		this.isAccessible = scoreboard.hasLevelUnlocked(characterType, levelIndexNumber) || levelIndexNumber == 1;

		if (!isAccessible && levelIndexNumber > 1) {
			bool haslevel = scoreboard.hasLevelUnlocked(characterType, levelIndexNumber -1 );
			isAccessible = haslevel;
		}

		Score score = scoreboard.getScore(characterType, levelIndexNumber);
		if( isAccessible && score != null ) {
            this.starsAmount = score.StarCount;
		}
		else {
            this.starsAmount = 0;
		}

		if (!isStory) {
			setStarsBar(starsAmount);
		}

		setButtonText (caption);
		Button.color = isStory? colourStory: colourLevel;


		setStory (isStory);
		setInaccessible(isAccessible);
		setLevel (level);

	}



	/*
	 * determines where to go (the level)
	 */
	void setLevel(string level) {
		btnLevel = Button.transform.GetComponent<Button>();
		btnLevel.onClick.AddListener(() => 
		                             {  
			ChangeScene.ChangeSceneTo (level, characterType, levelIndexNumber);
			});
		
	}


	/*
	 * checks what the caption over the button must be
	 */
	public void setButtonText(string caption) {
		if (caption != null && !caption.Equals(string.Empty)) {
			btntext = Button.transform.FindChild ("Text").GetComponent<Text> ();
			btntext.text = caption;
		}
	}


	/*
	 * sets the amount of stars as fill amount
	 */
	public void setStarsBar(int stars) {

		float fillamount = 0;

		switch (stars) {

			case 0: fillamount = 0; break;
			case 1: fillamount = 0.33f; break;
			case 2: fillamount = 0.66f; break;
			case 3: fillamount = 1; break;
			default: fillamount = 0; break;

		}

		/*
		 * sets the amount of the yellow bar 
		 */
		this.filledStarsBar.fillAmount = fillamount;

	}


	/*
	 * determines if it is a story or a normal level and sets accordingly
	 */
	private void setStory(bool isStory) {
		
		//if a story, disables stars
		if (isStory) {
			
			if (this.filledStarsBar != null) {
				this.filledStarsBar.gameObject.SetActive(false);
			}
			if (this.emptyStarsBar != null) {
				this.emptyStarsBar.gameObject.SetActive(false);
			}
		}
		// else, sets to empty stars
		else {
			this.emptyStarsBar.fillAmount = 1;
		}
	}


	/*
     * sets the button interactable and the colours accordingly
    */
	private void setInaccessible(bool isAccessible) {

		Button.GetComponent<Button>().interactable = isAccessible;
		
		if ( !isAccessible ) {
			
			//do display different colour and make inactive
			Button.color = colourInactive;
			
			//don't display the stars
			if ( this.filledStarsBar != null ) {
				this.filledStarsBar.fillAmount = 0;
			}
			if (this.emptyStarsBar != null) {
				this.emptyStarsBar.fillAmount = 0;
			}
		}
	}
}
