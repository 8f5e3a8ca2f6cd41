/*
 * Serializable data pairing a gem count with its price; no logic.
 */
using System;


[Serializable]
public class GemProduct
{
    public int count;
    public float price;
}
