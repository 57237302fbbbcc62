/*
 * Holds a Zombie's current behaviour as a state object identified by an integer id. CreateState
 * maps an id to its derived class. Update is polled and returns the id of the state that should
 * run next. Complete is called when the state is left, and destroys any tool object the state
 * created. The base Update keeps the state only until the model's animation stops playing. The
 * static ToString gives display names, which the button code uses as analytics event names.
 */
using System;
using UnityEngine;

public class BasicState
{
	// States for main state machine
	public const int ST_NONE = -1;
	/// <summary>
	/// ST_IDLE is 0; ids 8, 10 and 11 have no state.
	/// </summary>
	public const int ST_IDLE = 0;
	public const int ST_SLEEP = 1;
	public const int ST_ACTION = 2;
	public const int ST_LISTENING = 3;
	public const int ST_TALKING = 4;
	public const int ST_STRIP = 5;
	public const int ST_ANGRY = 6;
	public const int ST_MOONWALK = 7;
	public const int ST_RICKROLL = 9;
	public const int ST_ITCH = 12;
	public const int ST_RAGDOLL = 13;
	public const int ST_SLAPLEFT = 14;
	public const int ST_SLAPRIGHT = 15;
	public const int ST_GANGNAM = 16;
	public const int ST_HARLEM = 17;
	/// <summary>
	/// mId is fixed in the constructor and exposed read-only through id, which Update returns to
	/// mean "stay in this state".
	/// </summary>
	protected int mId;
	// id of the state
	protected Zombie mTarget;
    /// <summary>
    /// Set by derived states; Complete destroys it and clears the field, so calling Complete a
    /// second time does nothing.
    /// </summary>
    protected GameObject tool;
	// link to the controller
	// current phase of the state
	public int Phase;
	
	public BasicState(Zombie target, int id)
	{
		mId = id;
		mTarget = target;
	}

	public int id {      get {return mId;} }
	public Zombie target {       get {return mTarget;} }
	
	// default update all executes one animation
	public virtual int Update()
	{
		// Returning an id other than this state's own signals a change of state; here the state
		// ends as soon as the model's animation has stopped, for example when a one-shot clip
		// reaches its end.
		if (!target.model.animation.isPlaying)
		{
			Complete();
			return BasicState.ST_IDLE;
		}
		
		return id;
	}
	
	// called when this state is changed to another one
	public virtual void Complete()
	{
		if (tool != null)
        {
			GameObject.Destroy (tool);
            tool = null;
        }
	}

    // action handling
    public virtual void DoAction(String action)
    {
    }

	// static method that creates the derived states from the number
	public static BasicState CreateState(Zombie target, int id)
	{
		// Only the listed ids give a state; ST_NONE, -10 and any other unlisted id return null.
		switch (id)
		{
		case BasicState.ST_IDLE: return new StateIdle(target, id);
		case BasicState.ST_SLEEP: return new StateSleep(target, id);
		case BasicState.ST_ACTION: return new StateAction(target, id);
		case BasicState.ST_LISTENING: return new StateListening(target, id);
		case BasicState.ST_TALKING: return new StateTalking(target, id);
        case BasicState.ST_ANGRY: return new StateAngry(target, id);
		case BasicState.ST_STRIP: return new StateStrip(target, id);
        case BasicState.ST_ITCH: return new StateItch(target, id);    
        case BasicState.ST_RAGDOLL: return new StateRagdoll(target, id);    
        case BasicState.ST_SLAPLEFT: return new StateSlapLeft(target, id);
        case BasicState.ST_SLAPRIGHT: return new StateSlapRight(target, id);
        case BasicState.ST_GANGNAM: return new StateGangnam(target, id);
        case BasicState.ST_HARLEM: return new StateHarlem(target, id);
        case BasicState.ST_MOONWALK: return new StateMoonwalk(target, id);
        case BasicState.ST_RICKROLL: return new StateRickroll(target, id);
		}
		
		return null;
	}

    /// <summary>
    /// This static ToString(int) is a separate method from the instance object.ToString and does
    /// not override it.
    /// </summary>
    public static string ToString(int stateNum)
    {
        switch(stateNum)
        {
        // -10 is not a state id; the button code uses it for the more-apps button. ST_IDLE and
        // ST_ACTION fall through to the plain number, so 0 gives "0".
        case -10:
            return "MoreGames";
		case BasicState.ST_SLEEP: return "Sleep";

        case BasicState.ST_LISTENING: return "Record";
        case BasicState.ST_TALKING: return "Play";
        case BasicState.ST_STRIP: return "Strip";
        case BasicState.ST_ANGRY: return "Angry";
            case BasicState.ST_MOONWALK: return "Moonwalk";    
            case BasicState.ST_RICKROLL: return "RickRoll";
            case BasicState.ST_ITCH: return "Itch";
            case BasicState.ST_RAGDOLL: return "Ragdoll";
            case BasicState.ST_SLAPLEFT: return "SlapLeft";
            case BasicState.ST_SLAPRIGHT: return "SlapRight";
            case BasicState.ST_GANGNAM: return "Gangnam";
            case BasicState.ST_HARLEM: return "Harlem";
        }
        return stateNum.ToString();
    }
}
