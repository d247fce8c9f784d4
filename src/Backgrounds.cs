/*
 * Has no behaviour at all; every method body is empty.
 */
using System;
using UnityEngine;

[Serializable()]
public class Backgrounds : MonoBehaviour
{
    public Backgrounds()
    {
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
