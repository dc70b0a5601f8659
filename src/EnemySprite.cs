/*
 * Slides the enemy sprite from x = -8 to x = 4 at 10 units per second, keeping y and z fixed. It
 * keeps the unrounded _position for movement and shows a copy snapped to the pixel grid. On
 * arrival it shows Stats and stops moving. SetSprite picks a sprite by its index in the character
 * sheet loaded in Start.
 */
using UnityEngine;
using UnityEngine.U2D;

public class EnemySprite : MonoBehaviour
{
    public string SpriteName = "Sprites/characters";

    public Sprite[] _characterSprites;
    public PixelPerfectCamera Camera;

    private Vector3 _position;
    private bool _shouldMove = true;

    public GameObject Stats;

    // Start is called before the first frame update
    void Start()
    {
        _position = new Vector3(-8, 2.75f, 1);
        transform.position = Camera.RoundToPixel(_position);
        _characterSprites = Resources.LoadAll<Sprite>(SpriteName);
    }

    // Update is called once per frame
    void Update()
    {
        
        if (_shouldMove)
        {
            var moveScalar = 10 * Time.deltaTime;
            _position = Vector3.MoveTowards(_position, new Vector3(4, 2.75f, 1), moveScalar);
            transform.position = Camera.RoundToPixel(_position);

            // The exact equality check works because MoveTowards returns the target itself once it
            // is within one step of it.
            if (_position == new Vector3(4, 2.75f, 1))
            {
                Stats.SetActive(true);
                _shouldMove = false;
            }
        }
    }

    public void SetSprite(int spriteIndex)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = _characterSprites[spriteIndex];
    }
}
