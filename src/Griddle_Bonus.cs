using UnityEngine;
using UnityEngine.UI;

public class Griddle_Bonus : MonoBehaviour {
	public static Griddle_Bonus gate = null;

    // BONUS OPTIONS
    public GameObject bonusObject;

    public Image BonusBar;
    
    public int maxBonusNeed;   // BONUS NEED FROM EASY ANSWER
    public int minBonusNeed;   // BONUS NEED FROM HARD ANSWER

    public float bonusToNullTime;
    public float bonusDecrementTime;
    public float bonusMinValue;      // HOW MANY BONUS WE HAVE WHEN STARTING LEVEL
    // BONUS OPTIONS

    // PARTICLE STARS
    public ParticleSystem stars;   // LEVEL KEY STARS

    public int starsAmount;
    // PARTICLE STARS

    // BONUS
    private float bonusNeed;        // CURRENT NEED BONUS
    private float Bonus;
    private float AddBonus;

    // SPEEDS
    private float bonusDecrementSpeed;
    private float bonusToNullSpeed;

    private const float MAGIC_NUMBER = 10;
    // BONUS NEED TO PERCENT
    // BONUS

    // TEMP BONUS FOR MOBILE DEVICE | TO MUCH RESET OF BONUS
    private int tempBonus = 0;

    private const int BONUS_PACK = 5;

    // BONUS INCREMENT
    private const int BONUS_INCREMENT = 1;

    private int tempResetBonus = 0;
    private const int BONUS_RESET_PACK = 3;

    private const float RESET_TIME = 5;

    void Awake() {
        gate = this;
    }

    void Start() {         
        bonusNeed = maxBonusNeed - (maxBonusNeed - minBonusNeed) * (Griddle.gate.difficulty / MAGIC_NUMBER);
        BonusBar.fillAmount = bonusMinValue;                 // SET MIN NEED BONUS
        AddBonus = Bonus / bonusNeed + bonusMinValue;        // CALC NEXT NEED BONUS PER PART

        // SPEEDS
        bonusDecrementSpeed = Time.fixedDeltaTime / bonusDecrementTime;     // DEFAULT
        bonusToNullSpeed = Time.fixedDeltaTime / bonusToNullTime;

	    if (LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 0) {
	        bonusObject.SetActive(false);
            enabled = false;
	    }
	}

    // FOR NOT MOBILE
    public void fAddBonus() {
        if (AddBonus != 0) {  // NO BONUS FOR BONUS LEVEL
            Bonus += BONUS_INCREMENT + ( Tutorial_Static.enable ? BONUS_INCREMENT : 0 );
        }
    }
    // FOR MOBILE
    public void fAddBonusMobile() {
        if (AddBonus != 0) {  // NO BONUS FOR BONUS LEVEL        
            tempBonus++;

            if (tempBonus == BONUS_PACK) {
                Bonus += BONUS_PACK;
                tempBonus = 0;
            }
        }
    }

    public void fResetBonus() {
        Bonus = 0;
        AddBonus = 0;
    }

    // FOR MOBILE VERSION
    public void fResetBonusMobile() {
        CancelInvoke();

        tempResetBonus++;

        if (tempResetBonus == BONUS_RESET_PACK) {
            Bonus = 0;
            AddBonus = 0;

            tempResetBonus = 0;
        } else {
            Invoke("fResetTemp", RESET_TIME);
        }
    }

    private void fResetTemp() {
        tempResetBonus = 0;
    }

    void FixedUpdate() {
        if (Status.onPause) {
            return;
        }

        // IF NO NEW ANSWERS FOR BONUS
        if (Bonus > 0 && BonusBar.fillAmount == AddBonus) {
            if (!Tutorial_Static.enable) {
                Bonus -= bonusDecrementSpeed;
            }
        }

        AddBonus = Bonus / bonusNeed + bonusMinValue;

        BonusBar.fillAmount = Mathf.MoveTowards(BonusBar.fillAmount, AddBonus, BonusBar.fillAmount <= AddBonus ? bonusDecrementSpeed : bonusToNullSpeed);
        if (BonusBar.fillAmount >= 1) {
            Bonus -= bonusNeed;

            LVL.gate.Hints[0] += 1;
            Griddle_Button_Menu.gate.HintsCount();

            stars.Emit(starsAmount);

			if (!Griddle.gate.finish) {
				AudioManager.gate.PlaySound (AudioKeys.fullbonus);
			}
        }
    }
}
