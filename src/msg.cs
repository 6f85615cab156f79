/*
 * Posts prompt text into the tishiwenzi key wrapped in a color tag, overwriting the previous
 * message; talk and notify share one orange, and des uses light blue.
 */
using UnityEngine;
public static class msg {
    public static void talk(string msg) {
        PlayerPrefs.SetString("tishiwenzi", "<color=#bb6007>" + msg + "</color>");
    }

    public static void des(string msg) {
        PlayerPrefs.SetString("tishiwenzi", "<color=#B0C4DE>" + msg + "</color>");
    }

    public static void notify(string msg) {
        PlayerPrefs.SetString("tishiwenzi", "<color=#bb6007>" + msg + "</color>");
    }
}
