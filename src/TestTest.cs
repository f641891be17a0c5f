/*
 * Runs a start-up sequence from Update: it hides the native loading screen once the time left goes
 * negative, then shows the small full-screen view once, then opens the daily-bonus dialog once if
 * a bonus can be claimed. The D and R keys open the bonus and rating dialogs. Escape closes
 * whichever is open, or else opens the exit dialog. The flags are static, so each step runs only
 * once per process, even across new instances.
 */
using UnityEngine;
using Doodle;
public class TestTest : MonoBehaviour {
    private DialogRate dialogRate;
    private DialogDailyBonus dialogDailyBonus;
    static bool isDailyBonusShowed;
    static bool isFullScreenShowed;
    static bool isFakeLoadingHided;
    void Update() {

        // Without an activity, GetTimeLeft returns -1, so the loading screen is hidden on the
        // first frame.
        if (!isFakeLoadingHided && Platform.GetTimeLeft() < 0) {
            isFakeLoadingHided = true;
            Platform.HideFakeLoading();
        }

        if (isFakeLoadingHided && !isFullScreenShowed) {
            isFullScreenShowed = true;
            Platform.ShowFullScreenSmall();
        }

        // A count of 0 or more means a bonus can be claimed now.
        if (isFakeLoadingHided && !isDailyBonusShowed && Platform.GetBonusCount() >= 0) {
            isDailyBonusShowed = true;
            dialogDailyBonus = UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus") as DialogDailyBonus;
            // Clearing the field on destroy lets a later Escape fall through to the next dialog.
            dialogDailyBonus.SetOnDestroyAction( () => {
                dialogDailyBonus = null;
                Debug.Log("dialogDailyBonus onDestroy action callback!");
                return;
            });
        }

        if (Input.GetKeyUp(KeyCode.D)) {
            dialogDailyBonus = UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus") as DialogDailyBonus;
            dialogDailyBonus.SetOnDestroyAction( () => {
                dialogDailyBonus = null;
                Debug.Log("dialogDailyBonus onDestroy action callback!");
                return;
            });
        }

        if (Input.GetKeyUp(KeyCode.R)) {
            dialogRate = UIWindowBase.ShowStatic("DoodleHelper/dialogRate") as DialogRate;
            dialogRate.SetOnDestroyAction( () => {
                dialogRate = null;
                Debug.Log("dialograte onDestroy action callback!");
                return;
            });
        }

        if (Input.GetKeyUp(KeyCode.Escape)) {

            // Escape checks the daily bonus first, then the rating dialog, and only then opens the
            // exit dialog.
            if (dialogDailyBonus != null) {
                dialogDailyBonus.Dismiss();
            } else if (dialogRate != null) {
                dialogRate.Dismiss();
            } else {
                UIWindowBase.ShowStatic("DoodleHelper/dialogExit");
            }
        }
    }
}
