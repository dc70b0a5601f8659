/*
 * Loads the card sprite sheet and shows a list of cards in a fixed set of slot objects. Slot i
 * shows card i, and any slot beyond the list is hidden. Awake displays an empty list, so every
 * slot starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardWriter : MonoBehaviour
{
    public string SpriteName = "Sprites/cards";

    public Sprite[] _cardSprites;

    public GameObject[] Cards;

    private void Awake()
    {
        _cardSprites = Resources.LoadAll<Sprite>(SpriteName);

        Display(new List<Card>());
    }

    void Update()
    { }

    public void Display(List<Card> cards)
    {
        for (int i = 0; i < Cards.Length; i++)
        {
            if (i < cards.Count)
            {
                Cards[i].SetActive(true);
                var spriteRenderer = Cards[i].GetComponent<SpriteRenderer>();

                // get column of sprite
                var suitOffset = (int)cards[i].Color * 13;

                // The sheet is indexed as blocks of 13 ranks per suit, in Colors order. For
                // example, the Queen of Diamonds gives 2*13 = 26, and 12 + 26 - 1 = 37.
                spriteRenderer.sprite = _cardSprites[cards[i].RealValue + suitOffset - 1];
            }
            else
            {
                Cards[i].SetActive(false);
            }
        }
    }
}
