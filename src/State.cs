/*
 * Holds enter, update and exit callbacks; each one runs the delegate passed in, then the matching
 * virtual hook a subclass may override.
 */
using System;
using UnityEngine;

public class State
{
    #region FIELD
    // Action: Specifies a method to be called.
    public Action StateEnter;
    public Action StateExit;
    public Action StateUpdate;
    #endregion


    #region INIT 
    protected State(
        Action enter = null, 
        Action update = null, 
        Action exit = null)
    {
        // Adding a null delegate leaves the chain unchanged, so any omitted callback is simply
        // skipped.
        StateEnter += enter;
        StateEnter += Enter;

        StateUpdate += update;
        StateUpdate += Update;

        StateExit += exit;
        StateExit += Exit;
    }
    #endregion


    #region OTHER METHOD
    protected virtual void Enter()
    {

    }

    protected virtual void Update()
    {

    }

    protected virtual void Exit()
    {

    }
    #endregion
}
