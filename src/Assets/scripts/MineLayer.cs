/*
 * Fills a grid with random mines, then clears a random staircase path from the top right cell down
 * to cell (0, 0), so a mine-free route of adjacent cells always exists. Each mine is registered in
 * GameControl.control.mines, which must exist before this Start runs, and is removed from that
 * list when destroyed here.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineLayer : MonoBehaviour
{
    public GameObject mine;
    
    
    public GameObject[,] mineField = new GameObject[16, 10];
    public float oddsOfMine = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        int x = 0, y = 0;

        // Cell [x, y] sits at (-5.2 + 0.8x, -4.1 + 0.9y); y takes ten values from -4.1 to 4.0,
        // filling the array's height.
        for (float Xpos = -5.2f; Xpos < 5.2f; Xpos += 0.8f)
        {
            for (float Ypos = -4.1f; Ypos < 4.5f; Ypos  += 0.9f)
            {
                if (Random.Range(0f, 1f) < oddsOfMine)
                {
                    GameObject newMine = Instantiate(mine);
                    GameControl.control.mines.Add(newMine);
                    newMine.transform.position = new Vector3(Xpos, Ypos, 0);
                    mineField[x, y] = newMine;
                }
                y++;
            }
            x++;
            y = 0;
        }

        x = 15;
        y = 9;

        // Each pass may clear the current cell and step left, then clear the cell it is on and
        // step down, with both clamped at zero, so the cleared cells stay connected. The loop ends
        // on reaching (0, 0) before clearing it, which the lines after it do.
        while (x > 0 || y > 0)
        {
            if (Random.Range(0f, 1f) > 0.5f)
            {
                GameControl.control.mines.Remove(mineField[x, y]);
                Destroy(mineField[x, y]);
                x--;
                if (x < 0)
                {
                    x = 0;
                }
            }
            if (Random.Range(0f, 1f) > 0.5f)
            {
                GameControl.control.mines.Remove(mineField[x, y]);
                Destroy(mineField[x, y]);
                y--;
                if (y < 0)
                {
                    y = 0;
                }
            }
        }
        GameControl.control.mines.Remove(mineField[0, 0]);
        Destroy(mineField[0, 0]);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
