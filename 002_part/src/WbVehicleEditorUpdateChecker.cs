using System;
using System.Collections;
using UnityEngine;
using UnityEditor;

/// <summary>
/// Asks the update server for the latest Vehicle Editor version. The server's address (a folder
/// URL) is kept in EditorPrefs under updateURLKey; the folder holds version.txt with the latest
/// version number and may hold changelog.txt, which is shown with the answer.
/// </summary>
public static class WbVehicleEditorUpdateChecker
{
    public const string currentVersion = "1.0.0";
    public const string updateURLKey = "WbVehicleEditorUpdateURL";

    /// <summary>
    /// Run through WbEditorCoroutine. A newer version is always told; with showAlways also that
    /// the editor is up to date, or why the server could not be asked.
    /// </summary>
    public static IEnumerator checkForUpdate(bool showAlways)
    {
        string url = EditorPrefs.GetString(updateURLKey, string.Empty).Trim();
        if (url.Length == 0)
        {
            if (showAlways)
            {
                EditorUtility.DisplayDialog("Update Check failed", "No update server is set (EditorPrefs key " + updateURLKey + ").", "Ok");
            }
            yield break;
        }
        if (!url.EndsWith("/"))
        {
            url += "/";
        }

        WWW versionRequest = new WWW(url + "version.txt");
        yield return versionRequest;
        if (!string.IsNullOrEmpty(versionRequest.error) || versionRequest.text.Trim().Length == 0)
        {
            if (showAlways)
            {
                EditorUtility.DisplayDialog("Update Check failed", "Could not read the latest version from " + url + "version.txt: " + (versionRequest.error ?? "empty file"), "Ok");
            }
            yield break;
        }
        string latestVersion = versionRequest.text.Trim();

        WWW changelogRequest = new WWW(url + "changelog.txt");
        yield return changelogRequest;
        string changelog = string.IsNullOrEmpty(changelogRequest.error) ? "\n\nChangelog:\n" + changelogRequest.text.Trim() : string.Empty;

        if (isNewer(latestVersion, currentVersion))
        {
            EditorUtility.DisplayDialog("Vehicle Editor Update", "A new version of the Vehicle Editor is available: " + latestVersion + " (current version: " + currentVersion + ")." + changelog, "Ok");
        }
        else if (showAlways)
        {
            EditorUtility.DisplayDialog("Vehicle Editor Update", "The Vehicle Editor is up to date (version " + currentVersion + ")." + changelog, "Ok");
        }
    }

    /// <summary>
    /// Compares dotted version numbers part by part; other texts count as newer when they differ.
    /// </summary>
    private static bool isNewer(string version, string than)
    {
        Version a, b;
        if (Version.TryParse(version, out a) && Version.TryParse(than, out b))
        {
            return a > b;
        }
        return version != than;
    }
}
