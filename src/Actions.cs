/*
 * Holds one static callback, which the host sets to print on escape.
 */
using System;

public static class Actions
{
    public static Action OnEscape;
}
