/*
 * The player ship: it steers across x and between depth lanes, and it reacts to trigger contacts.
 * A contact on layer 8 is an enemy hit: it shakes the camera, knocks the enemy down and drains the
 * current life, and a drained life makes Game.Die end the run. Any other contact is treated as a
 * Pickup, which is collected and adds a copy of pickupPrefab to a growing stack. The HUD life
 * icons created in Start are faded, shrunk or destroyed to mirror lives and inLifeLeft.
 */
using System;
using UnityEngine;

[Serializable()]
public class Player : MonoBehaviour
{
    public int lives;
    public GameObject livesPrefab;
    public GameObject pickupPrefab;
    public AudioClip hitSound;
    public AudioClip pickupSound;

    public Player()
    {
        lives = 3;
        score = 0;
        inLifeLeft = 1f;
        xSpeed = 4f;
        zStep = 1f;
        rollStep = 15f;
        xBounds = new Vector2(-5f, 5f);
    }

    public void Start()
    {
        // One HUD icon per starting life, 1 unit apart from x = -4.5 at height 6.3.
        livesObjects = new GameObject[lives];
        for (int x = 0; x < lives; x++)
        {
            livesObjects[x] = (GameObject)UnityEngine.Object.Instantiate(livesPrefab, new Vector3(-4.5f + x, 6.3f, 0), livesPrefab.transform.localRotation);
        }
    }

    public void Update()
    {
        DoControl();
    }

    private void DoControl()
    {
        Vector3 localPosition = transform.localPosition;
        float angle = 0f;
        // Up and down move one lane per key press; left and right move continuously while held.
        if (Input.GetKeyDown("up"))
            localPosition.z = localPosition.z + zStep;
        if (Input.GetKeyDown("down"))
            localPosition.z = localPosition.z - zStep;
        if (Input.GetKey("left")) {
            angle += rollStep;
            localPosition.x = localPosition.x - xSpeed * Time.deltaTime;
        }
        if (Input.GetKey("right")) {
            angle -= rollStep;
            localPosition.x = localPosition.x + xSpeed * Time.deltaTime;
        }
        localPosition.x = Mathf.Clamp(localPosition.x, xBounds.x, xBounds.y);
        localPosition.z = Mathf.Clamp(localPosition.z, Game.zBounds.x, Game.zBounds.y);
        transform.localPosition = localPosition;
        // Tilts 15 degrees toward the steering direction; with no key held, or both held, the
        // angle resets to zero.
        transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            AudioSource.PlayClipAtPoint(hitSound, transform.position);
            CameraShake cameraShake = (CameraShake)Camera.main.GetComponent(typeof(CameraShake));
            cameraShake.StartCoroutine(cameraShake.ShakeCamera());
            Enemy enemy = (Enemy)other.GetComponent(typeof(Enemy));
            enemy.StartCoroutine(enemy.Die());
            // Each hit removes a fifth of a life, so five hits drain it; the 0.01 threshold
            // absorbs float rounding, since 1 - 5 * 0.2 may not land exactly on 0.
            inLifeLeft -= 0.2f;
            if (inLifeLeft <= 0.01f) {
                lives--;
                inLifeLeft = 1;
                // After the decrement, lives indexes the top remaining icon, so that icon is the
                // one destroyed.
                if (lives >= 0) {
                    UnityEngine.Object.Destroy(livesObjects[lives]);
                }
                Game.instance.StartCoroutine(Game.instance.Die());
            } else if (lives > 0) {
                // The top icon shows the remaining fraction: its alpha follows inLifeLeft and it
                // shrinks by 10% per hit.
                GameObject lifeObject = livesObjects[lives - 1];
                lifeObject.GetComponent<Renderer>().material.SetFloat("_Alpha", inLifeLeft);
                lifeObject.GetComponent<Animation>().Play();
                lifeObject.transform.localScale = lifeObject.transform.localScale * 0.9f;
            }
        } else {
            Pickup pickup = (Pickup)other.GetComponent(typeof(Pickup));
            AudioSource.PlayClipAtPoint(pickupSound, transform.position);
            pickup.StartCoroutine(pickup.Die());
            GameObject pickupObject = (GameObject)UnityEngine.Object.Instantiate(pickupPrefab);
            Vector3 position = pickupObject.transform.localPosition;
            // Stacks collected pickups in columns of five, 0.1 apart in z, with each new column
            // 1.2 further in x: score 7 gives z + 0.2 and x + 1.2.
            position.z = position.z + score % 5 * 0.1f;
            position.x = position.x + score / 5 * 1.2f;
            pickupObject.transform.localPosition = position;
            score++;
        }
    }

    public void Main()
    {
    }

    private int score;
    private float inLifeLeft;
    private GameObject[] livesObjects;
    private float xSpeed;
    private float zStep;
    private float rollStep;
    private Vector2 xBounds;
}
