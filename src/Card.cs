/*
 * Holds a playing card as a rank from 1 to 13 plus a suit. Value gives the blackjack count: Jack,
 * Queen and King count as 10 and Ace stays 1. RealValue keeps the true rank for naming and for
 * sprite lookup.
 */
using UnityEngine;

public class Card
{

    public enum Colors
    {
        Hearts,
        Spades,
        Diamonds,
        Clubs
    }

    public const int Ace = 1;
    public const int Jack = 11;
    public const int Queen = 12;
    public const int King = 13;

    private int _value;
    public int Value
    {
        get
        {
            if (_value == Jack || _value == Queen || _value == King)
                return 10;
            return _value;
        }
        private set { _value = value; }
    }

    public int RealValue
    {
        get
        {
            return _value;
        }
    }

    public Colors Color { get; set; }

    /// <summary>
    /// The Value setter stores the raw rank. color is cast without a range check; 0 to 3 map to
    /// Hearts, Spades, Diamonds and Clubs in that order.
    /// </summary>
    public Card(int value, int color)
    {
        Value = value;
        Color = (Colors)color;
    }

    public override string ToString()
    {
        // Uses RealValue, so face cards are named rather than counted as 10.
        return $"{GetValueString(RealValue)} of {GetColorString(Color)}";
    }

    private string GetColorString(Colors c) {
        switch (c)
        {
            case Colors.Hearts: return "Hearts";
            case Colors.Spades: return "Spades";
            case Colors.Diamonds: return "Diamonds";
            case Colors.Clubs: return "Clubs";
            // Any value outside the four named suits yields an empty name.
            default: return "";
        }
    }

    private string GetValueString(int v)
    {
        switch(v) {
            case Ace: return "an Ace";
            case Jack: return "a Jack";
            case Queen: return "a Queen";
            case King: return "a King";
            // Plain ranks print as their number, so a rank of 7 reads "a 7".
            default: return $"a {v}";
        }
    }
}
