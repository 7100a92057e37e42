/*
 * Hands out chart colours in rotation from a list seeded with fourteen defaults. Callers may
 * append colours or empty the list, and each NextColor call returns the colour at a shared cursor,
 * then advances that cursor and wraps it back to the start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
namespace OBTEDOR.Chart
{
    public class ColorList
    {
        private List<Color> lstCol;
        private int curColIndex;
        public void Clear()
        {
            lstCol.Clear();
            curColIndex = 0;
        }
        public ColorList()
        {
            curColIndex = 0;
            lstCol = new List<Color>();
            lstCol.Add(Color.Red);
            lstCol.Add(Color.Green);
            lstCol.Add(Color.Blue);
            lstCol.Add(Color.DarkRed);
            lstCol.Add(Color.DarkGreen);
            lstCol.Add(Color.DarkBlue);
            lstCol.Add(Color.DarkMagenta);
            lstCol.Add(Color.DarkOliveGreen);
            lstCol.Add(Color.DarkTurquoise);
            lstCol.Add(Color.Purple);
            lstCol.Add(Color.DarkViolet);
            lstCol.Add(Color.Teal);
            lstCol.Add(Color.Navy);
            lstCol.Add(Color.Indigo);
        }
        public void AddColor(Color col)
        {
            // Color.Empty is ignored, so it never enters the rotation.
            if (col != Color.Empty)
                this.lstCol.Add(col);
        }
        public Color NextColor()
        {
            Color color;
            if (lstCol.Count != 0)
            {
                color = lstCol[curColIndex];
                this.curColIndex++;
                // With the fourteen defaults, the call that returns Indigo at index 13 resets the
                // cursor to 0, so the next call returns Red.
                if (curColIndex >= lstCol.Count)
                    curColIndex = 0;
            }
            else
            {
                // The list is empty after Clear, so each call returns black until a colour is
                // added.
                color = Color.Black;
                curColIndex = 0;
            }
            return color;
        }
    }
}
