// Stand-in for the in-game log viewer's Reporter: keeps the log messages that it receives;
// OnGUIDraw writes those not yet shown to the console.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    private readonly List<string> _logs = new List<string>();
    private int _shownCount;

    private void OnEnable()
    {
        Application.logMessageReceived += CaptureLog;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= CaptureLog;
    }

    private void CaptureLog(string condition, string stackTrace, LogType type)
    {
        _logs.Add(type + ": " + condition);
    }

    public void OnGUIDraw()
    {
        for (; _shownCount < _logs.Count; _shownCount++)
        {
            System.Console.WriteLine(_logs[_shownCount]);
        }
    }
}
