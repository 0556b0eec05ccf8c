/*
 * Keeps one game-state object alive across scene loads and holds lives, the level index, the score
 * and the top score, and fades background music in and out. The level-specific tuning values are
 * read from Levels at the current index. StartNewGame, LevelComplete and GameOver reset or advance
 * that state, then load "Game" or "3DMenu". The top score is stored in PlayerPrefs under
 * "topScore": it is read in Awake and written only by GameOver. PlayMusic records _currentClip and
 * starts a fade-in coroutine, and StopMusic resets it to -1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    [SerializeField] private List<LevelInfo> Levels = new List<LevelInfo>();
    [SerializeField] private List<AudioClip> MusicClips = new List<AudioClip>();
    public AudioSource _music;

    private int _lives;
    private int _currentLevel;
    private int _currentScore;
    private int _currentClip = -1;
    private string _fileSignature = "score";
    public int topScore;

    private static GameManager _instance = null;

    public int lives { get { return _lives; } }
    public int currentLevel { get { return _currentLevel; } }
    public int currentScore { get { return _currentScore; } }
    /// <summary>
    /// These getters index Levels with _currentLevel, so Levels needs at least one entry;
    /// LevelComplete never raises the index past Levels.Count - 1.
    /// </summary>
    public string currentLevelName { get { return Levels[_currentLevel].Name; } }
    public float currentLevelHorizontalStartSpeed { get { return Levels[_currentLevel].HorizontalStartSpeed; } }
    public float currentLevelHorizontalSpeedMultiplier { get { return Levels[_currentLevel].HorizontalSpeedMultiplier; } }
    public float currentLevelVerticalSpeed { get { return Levels[_currentLevel].VerticalSpeed; } }
    public int currentLevelAlienFireChance { get { return Levels[_currentLevel].AlienFireChance; } }
    public int currentLevelMaxAlienProjectiles { get { return Levels[_currentLevel].MaxAlienProjectiles; } }
    public int currentLevelMysteryInvaderChance { get { return Levels[_currentLevel].MysteryInvaderChance; } }
    public float currentLevelMoveDelayLowClamp { get { return Levels[_currentLevel].MoveDelayLowClamp; } }
    public Material[] bgMatArray { get { return Levels[_currentLevel].bgMatArray; } }

    public static GameManager instance
    {
        get
        {
            // Finds the scene's GameManager on first access and caches it; this stays null if none
            // exists.
            if (_instance == null)
            {
                _instance = (GameManager)FindObjectOfType(typeof(GameManager));
            }

            return _instance;
        }
    }

    void Awake()
    {
        // Keeps this object through SceneManager.LoadScene, so lives, level and score survive
        // scene changes.
        DontDestroyOnLoad(gameObject);

        _lives = 3;
        _currentScore = 0;
        _currentLevel = 0;

        topScore = GetTopScore();
    }

    void Start()
    {
        // Silences and stops the source so the first fade-in starts from zero volume.
        if (_music)
        {
            _music.playOnAwake = false;
            _music.volume = 0;
            _music.Stop();
            _music.loop = true;
        }

        PlayMusic(0, 3);
    }

    public void PlayMusic(int clip, float fade)
    {
        if (!_music)
            return;

        // Clip slots that are past the end of the list or empty are ignored.
        if (MusicClips == null || MusicClips.Count <= clip || MusicClips[clip] == null)
            return;

        // Asking for the clip that is already playing does nothing, so repeated requests don't
        // restart the track.
        if (_currentClip == clip && _music.isPlaying)
            return;

        _currentClip = clip;
        StartCoroutine(FadeInMusic(clip, fade));
    }

    public void StopMusic(float fade = 2)
    {
        if (!_music)
            return;

        // With the value reset to -1, the next PlayMusic call passes the same-clip check for any
        // index.
        _currentClip = -1;
        StartCoroutine(FadeOutMusic(fade));
    }

    IEnumerator FadeOutMusic(float fade)
    {
        // The fade lasts at least one second; the volume falls linearly, e.g. fade 2 at 0.5 s
        // elapsed gives 0.75.
        if (fade < 1)
            fade = 1;

        if (_music)
        {
            _music.volume = 1;

            float timer = 0;
            while (timer < fade)
            {
                timer += Time.deltaTime;
                _music.volume = 1f - (timer / fade);
                yield return null;
            }
        }
    }

    IEnumerator FadeInMusic(int clip, float fade)
    {
        // The 0.1 s floor keeps the division below from using zero.
        if (fade < .1f)
            fade = .1f;

        if (_music)
        {
            _music.volume = 0;
            _music.Stop();
            _music.clip = MusicClips[clip];
            _music.Play();

            float timer = 0;
            while (timer <= fade)
            {
                timer += Time.deltaTime;
                // For example, fade 3 at 1.5 s elapsed gives volume 0.5.
                _music.volume = timer / fade;
                yield return null;
            }

            // Sets the volume to exactly 1 once the loop ends.
            _music.volume = 1;
        }
    }

    public void StartNewGame()
    {
        _currentScore = 0;
        _currentLevel = 0;
        _lives = 3;
        StopMusic(3);
        PlayMusic(1, 3);
        SceneManager.LoadScene("Game");
    }

    public void LevelComplete()
    {
        // The index advances only while a later level exists, so after the last level the same
        // level is loaded again.
        if (_currentLevel < Levels.Count - 1)
        {
            _currentLevel++;
        }

        SceneManager.LoadScene("Game");
        Debug.Log(_currentScore);
    }

    public int DecrementLives()
    {
        // Lives never drop below zero, and the remaining count is returned.
        if (_lives > 0)
        {
            _lives--;
        }
        return _lives;
    }

    public int IncrementLives(int number)
    {
        if (_lives != 0)
        {
            _lives = 0;
        }

        _lives += number;
        return _lives;
    }

    public void IncreaseScore(int points)
    {
        _currentScore += points;
    }

    public void GameOver()
    {
        _currentLevel = 0;
        _lives = 3;

        PlayMusic(0, 3);

        // The score is saved only when it is strictly higher than the stored top score.
        if (_currentScore > topScore)
        {
            topScore = _currentScore;
            SetTopScore(topScore);
        }

        SceneManager.LoadScene("3DMenu");
    }

    public int GetTopScore()
    {
        // The key is created with 0 on first run, so GetInt returns 0.
        if (!PlayerPrefs.HasKey("topScore"))
        {
            PlayerPrefs.SetInt("topScore", 0);
        }

        return PlayerPrefs.GetInt("topScore");
    }

    public void SetTopScore(int value)
    {
        PlayerPrefs.SetInt("topScore", value);
        // Save writes PlayerPrefs to storage now rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
