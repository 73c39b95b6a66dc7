/*
 * Names four kinds of power-up: bomb, combo power, slow power and life.
 */
using System;

public class PowerUp
{
    public enum Type
    {
        Bomb, ComboPower, SlowPower, Life
    }
}
