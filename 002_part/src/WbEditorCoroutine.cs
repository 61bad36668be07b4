using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

/// <summary>
/// Runs an IEnumerator in the editor, one step each EditorApplication.update. A yielded
/// IEnumerator runs to its end before the outer one goes on; a yielded WWW is waited on until it
/// is done. The update callback is removed when the routine ends.
/// </summary>
public class WbEditorCoroutine
{
    private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
    private WWW waitingFor;

    public static WbEditorCoroutine start(IEnumerator routine)
    {
        WbEditorCoroutine coroutine = new WbEditorCoroutine();
        coroutine.routines.Push(routine);
        EditorApplication.update += coroutine.update;
        return coroutine;
    }

    private void update()
    {
        if (waitingFor != null && !waitingFor.isDone)
        {
            return;
        }
        waitingFor = null;

        IEnumerator routine = routines.Peek();
        if (!routine.MoveNext())
        {
            routines.Pop();
            if (routines.Count == 0)
            {
                EditorApplication.update -= update;
            }
        }
        else if (routine.Current is IEnumerator)
        {
            routines.Push((IEnumerator)routine.Current);
        }
        else
        {
            waitingFor = routine.Current as WWW;
        }
    }
}
