/*
 * One localization entry holding a key with its jap and en strings.
 */
using UnityEngine;
using UnityEngine.UI;
public class landic : MonoBehaviour {
    public string key = string.Empty;
    public string jap = string.Empty;
    public string en = string.Empty;
}
