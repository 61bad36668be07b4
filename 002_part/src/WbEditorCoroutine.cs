using System.Collections;
using UnityEngine;
using UnityEditor;

/// <summary>
/// Runs an IEnumerator in the editor, one step each EditorApplication.update; a yielded WWW is
/// waited on until it is done. The update callback is removed when the routine ends.
/// </summary>
public class WbEditorCoroutine
{
    private IEnumerator routine;
    private WWW waitingFor;

    public static WbEditorCoroutine start(IEnumerator routine)
    {
        WbEditorCoroutine coroutine = new WbEditorCoroutine();
        coroutine.routine = routine;
        EditorApplication.update += coroutine.update;
        return coroutine;
    }

    private void update()
    {
        if (waitingFor != null && !waitingFor.isDone)
        {
            return;
        }

        if (!routine.MoveNext())
        {
            EditorApplication.update -= update;
        }
        else
        {
            waitingFor = routine.Current as WWW;
        }
    }
}
