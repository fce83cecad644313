using System;
using UnityEngine;

public static class JerrysLine
{
    /// <summary>
    /// Returns the array of points [x, y], which would create line between
    /// x1, y1 and x2, y2.
    /// </summary>
    /// <param name="x1">The x position 1.</param>
    /// <param name="y1">The y position 1.</param>
    /// <param name="x2">The x position 2.</param>
    /// <param name="y2">The y position 2.</param>
    /// <param name="sampleRate">Sample rate for checking points. Better to be 1/2^N ie. 0.5, 0.25 etc.</param>
    /// <param name="searchDistance">Search distance has to be more than vector length divided by sampleRate.</param>
    /// <returns>Table containing points in tiles between the 2 give points.</returns>
    public static int[][] getJerrysLine(int x1, int y1, int x2, int y2, float sampleRate = 0.5f, int searchDistance = 100)
    {
        // Every slot starts as (-1, -1), so entries after the last stored point stay at that
        // value; the array always has searchDistance entries, however short the line is.
        int[][] points = new int[searchDistance][];
        for (int i = 0; i < searchDistance; i++)
        {
            points[i] = new int[2];
            points[i][0] = -1;
            points[i][1] = -1;
        }
        int pos = 0;
        points[pos][0] = x1;
        points[pos][1] = y1;
        Vector3 lStartVector = new Vector3(x1, 0, y1);
        Vector3 lTargetVector = new Vector3(x2, 0, y2);

        // Creates directional vector from 2 given points.
        Vector3 lDirVec = new Vector3(lTargetVector.x - lStartVector.x, 0, lTargetVector.z - lStartVector.z);
        lDirVec.Normalize();
        // Each iteration advances sampleRate units along the line; with 0.5 a 4-tile run takes 8
        // samples.
        lDirVec = new Vector3(lDirVec.x * sampleRate, 0, lDirVec.z * sampleRate);

        Vector3 lCheckedVector = VectorTools.cloneVector3(lStartVector, 0f, 0f, 0f);
        // When the start equals the target, the loop body never runs.
        while (points[pos][0] != x2 || points[pos][1] != y2)
        {
            lCheckedVector += lDirVec;

            int lRoundedX = lCheckedVector.x.getRoundedInt();
            int lRoundedZ = lCheckedVector.z.getRoundedInt();

            if (pos >= 0)
            {
                // A point is stored only when the rounded tile changes, so several samples in one
                // tile give one entry.
                if (lRoundedX != points[pos][0] || lRoundedZ != points[pos][1])
                {
                    pos++;
                    // When the array is full it is returned as is, so the line is cut off at
                    // searchDistance points.
                    if (pos == searchDistance)
                    {
                        return points;
                    }
                    points[pos][0] = lRoundedX;
                    points[pos][1] = lRoundedZ;
                }
            }
        }
        // The loop exits only once the last stored point is (x2, y2), so the target is written
        // again in the next slot.
        pos++;
        if (pos == searchDistance)
        {
            return points;
        }
        points[pos][0] = x2;
        points[pos][1] = y2;

        return points;
    }
}
