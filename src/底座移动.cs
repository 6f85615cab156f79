/*
 * Bobs the object around its starting local position on the y axis, following a cosine whose angle
 * grows by a fixed step each frame.
 */
using UnityEngine;

public class 底座移动 : MonoBehaviour
{

    private float radian = 0; // 用于计算余弦值的弧度
    private Vector3 oldPos;
    /// <summary>
    /// The step is per frame, not per second, so one full cycle takes about 209 frames (2π / 0.03),
    /// and the offset swings between -10.8 and 10.8.
    /// </summary>
    private float perRadian = 0.03f;
    private float radius = 10.8f;
    void Start()
    {
        oldPos = transform.localPosition;
    }

    void Update()
    {
        radian += perRadian;
        float dy = Mathf.Cos(radian) * radius;
        transform.localPosition = oldPos + new Vector3(0, dy, 0);
    }
}
