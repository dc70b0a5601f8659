/*
 * Holds the combat scene's shared objects. It builds a BlackjackContext that points back to this
 * component and ticks it every frame. It exposes the writers, bars, card writers, sprite and
 * camera for that context to use. ExitCombat loads PlayerData's LastScene asynchronously, and
 * PlaySound plays clips through the AudioSource on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using BlackjackStates;

public class Combat : MonoBehaviour
{
    public AudioClip SelectClip;
    public AudioClip HitClip;

    public PixelCamera Camera;

    public TextWriter TextWriter;
    public ActionWriter ActionWriter;
    public SpecialWriter SpecialWriter;

    private BlackjackContext _context;
    private AudioSource _audioSource;

    public Bar EnemyLifeBar;
    public Bar PlayerLifeBar;
    public Bar PlayerReputationBar;

    public CardWriter PlayerCardWriter;
    public CardWriter EnemyCardWriter;

    public EnemySprite EnemySprite;

    void Start()
    {
        // Unity runs Start before the first Update, so _context exists before Tick is first
        // called.
        _context = new BlackjackContext { Combat = this };
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        _context.Tick();
    }

    public void ExitCombat()
    {
        StartCoroutine(LoadScene(PlayerData.Instance.Value.LastScene));
    }

    IEnumerator LoadScene(string scene)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scene);

        // The coroutine yields one frame at a time until the scene load finishes.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void PlaySound(AudioClip clip)
    {
        _audioSource.PlayOneShot(clip);
    }
}
