/*
 * Each button carries a state id. On click it either offers an unlock alert for paid states, or
 * switches an idle Zombie into that state and logs an analytics event, or, for -10, opens the
 * Chartboost more-apps page.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {
    public GameObject Lock;
    public int BasicStateNumber = BasicState.ST_NONE;

    void OnClick () {
        
        // Ids of 0 or less skip this branch, so ST_IDLE and ST_NONE buttons do nothing; -10 is
        // handled below.
        if(BasicStateNumber>0)
        {
            // Paid states stay blocked until canDance is set. Otherwise a click only takes effect
            // while the current state is idle, and clicks during any other state are ignored.
            if(Zombie.Instance.PaidStatesAndroid.Contains(BasicStateNumber) && !Zombie.Instance.canDance)
            {
                EtceteraAndroid.showAlert("Unlock animations","Would you like to unlock all animations for 0.99$ ?","Yes","No");
            }
            else if(Zombie.Instance.currentState.id==BasicState.ST_IDLE)
            {
                if(!Zombie.Instance.NonTrackedStates.Contains(BasicStateNumber))
                {
                    string EventName = "Button";
                    System.Collections.Generic.Dictionary<string, string> eventParams = new System.Collections.Generic.Dictionary<string, string>();
                    eventParams.Add("Name", BasicState.ToString(BasicStateNumber));
                    FlurryAndroid.logEvent(EventName, eventParams);
                }
                Zombie.Instance.ChangeState(BasicStateNumber);
            }
        }
        else if(BasicStateNumber==-10)
        {
            Chartboost.ShowMoreApps();
            // Requests a fresh cache of the more-apps page right after showing it.
            Chartboost.CacheMoreApps();
        }
    }
    public void LockButton()
    {
        // SetActiveRecursively shows the lock overlay together with all its children; UnlockButton
        // hides them again.
        Lock.SetActiveRecursively(true);
    }
    public void UnlockButton()
    {
        Lock.SetActiveRecursively(false);
    }

}
