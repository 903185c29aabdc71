/*
 * Moves the snake one grid cell every velocitat seconds, steered by keys or by the public button
 * methods, and spawns a special food every 10 seconds. Trigger contacts drive the game: walls and
 * its own body end it, food grows the snake by one block and spawns the next item, and special
 * food scores without growth. All timing uses Time.deltaTime, so a timeScale of 0 freezes both
 * movement and spawning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class S_Snake : MonoBehaviour
{
    Direccio direccio;
    Direccio direccioAnterior;

    public GameObject cos;

    float contador;

    public List<GameObject> blocks;

    bool heMenjat;
    Vector3 posicioCua;

    /// <summary>
    /// Countdown in seconds to the next special food spawn, reset to 10 after each one.
    /// </summary>
    float tempsMenjarEspecial = 10;


    public enum Direccio
    {
        Up,
        Down,
        Right,
        Left,
        Stay
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        GetInput();
        Moviment();

        tempsMenjarEspecial = tempsMenjarEspecial - Time.deltaTime;
        if(tempsMenjarEspecial <= 0)
        {
            S_FoodManager.instance.CrearMenjar(blocks,true);
            tempsMenjarEspecial = 10;
        }
     
    }

    void Init()
    {
        direccio = Direccio.Left;
        contador = 0;
        heMenjat = false;
        // Places the first normal food; later ones come only from Creixement.
        S_FoodManager.instance.CrearMenjar(blocks,false);
    }

    void GetInput()
    {
        // Turns are checked against direccioAnterior, the direction of the last step, so several
        // presses within one step cannot reverse the snake. For example, while moving Right,
        // pressing Up and then Left leaves Up, because Left is refused.
        if ((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))&& direccioAnterior != Direccio.Down)
        {
            direccio = Direccio.Up;
        }
        else if ((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) && direccioAnterior != Direccio.Up)
        {
            direccio = Direccio.Down;
        }
        else if ((Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) && direccioAnterior != Direccio.Left)
        {
            direccio = Direccio.Right;
        }
        else if ((Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) && direccioAnterior != Direccio.Right)
        {
            direccio = Direccio.Left;
        }
    }

    /// <summary>
    /// Appends a body block at the tail cell saved when the food was eaten; that step has moved the
    /// tail forward, so the cell is free.
    /// </summary>
    void Creixement()
    {
        heMenjat = false;
        GameObject block = Instantiate(cos, posicioCua, Quaternion.identity);
        blocks.Add(block);
        S_FoodManager.instance.CrearMenjar(blocks, false);

    }

    void Moviment()
    {
        contador += Time.deltaTime;
        
        if(contador >= S_GameManager.instance.velocitat)
        {

            // GetInput and the button methods compare new turns against this committed direction.
            direccioAnterior = direccio;

            // Walking from the tail toward the front lets each block take the old position of the
            // one ahead before that one moves; the other order would copy a single position down
            // the whole chain.
            for (int i = blocks.Count-1; i > 0; i--)
            {
                blocks[i].transform.position = blocks[i - 1].transform.position;
            }


            switch (direccio)
            {
                case Direccio.Up:
                    transform.position = transform.position + Vector3.forward;
                    break;
                case Direccio.Down:
                    transform.position = transform.position + Vector3.back;
                    break;
                case Direccio.Right:
                    transform.position = transform.position + Vector3.right;
                    break;
                case Direccio.Left:
                    transform.position = transform.position + Vector3.left;
                    break;
                default:
                    break;
            }
            contador = 0;

            if (heMenjat)
            {
                Creixement();
            }

        }
    }


    /// <summary>
    /// The high score is saved before this object is destroyed and the lose scene loads.
    /// </summary>
    void Morir()
    {
        direccio = Direccio.Stay;
        if(S_GameManager.instance.score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", S_GameManager.instance.score);
        }
        Destroy(gameObject);
        SceneManager.LoadScene("3YouLose");
    }


    private void OnTriggerEnter(Collider item)
    {

        switch (item.tag)
        {

            case "Wall":
                Morir();
                break;
            case "Food":
                item.gameObject.GetComponent<S_Food>().Eaten();
                heMenjat = true;
                // Requires at least one block; Creixement uses this saved tail position on the
                // next step.
                posicioCua = blocks[blocks.Count - 1].transform.position;

                break;
            case "SpecialFood":
                // The base punts are added here, then the hiding Eaten on S_SpecialFood adds
                // puntets.
                S_GameManager.instance.IncrementarPunts(item.gameObject.GetComponent<S_SpecialFood>().punts);

                item.GetComponent<S_SpecialFood>().Eaten();
                break;
            case "Snake":
                Morir();
                break;
            default:
                break;

        }
        
    }

    /// <summary>
    /// Button counterparts of GetInput, with the same reversal guard.
    /// </summary>
    public void UpBtn()
    {
        if (direccioAnterior != Direccio.Down)
        {
            direccio = Direccio.Up;
        }
    }
    public void DownBtn()
    {
        if (direccioAnterior != Direccio.Up)
        {
            direccio = Direccio.Down;
        }
    }
    public void RightBtn()
    {
        if (direccioAnterior != Direccio.Left)
        {
            direccio = Direccio.Right;
        }

    }

    public void LeftBtn()
    {
        if (direccioAnterior != Direccio.Right)
        {
            direccio = Direccio.Left;
        }
    }

    
}
