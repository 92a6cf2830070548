/*
 * Abstract MonoBehaviour base holding protected Name and Desc properties.
 */
using UnityEngine;

/// <summary>
/// 场景生成对象基类
/// </summary>
public abstract class BaseObject : MonoBehaviour
{
    protected string Name { get; set; }
    protected string Desc { get; set; }
}
