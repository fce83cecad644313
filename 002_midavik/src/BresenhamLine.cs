/*
 * Rasterises the integer segment between two points with Bresenham's algorithm into a fixed
 * 100-slot array of [x, y] pairs, start point first, with unused slots left as (-1, -1).
 */
using UnityEngine;


public static class BresenhamLine {

	public const int MAX_LINE_LENGTH = 100;

	public static int[][] getBresenhamLine(int x1, int y1, int x2, int y2) {

		int[][] line = new int[MAX_LINE_LENGTH][];


		for (int i = 0; i < MAX_LINE_LENGTH; i++) {
			line[i] = new int[2];
			line[i][0] = -1;
			line[i][1] = -1;
		}
		int pIndexCounter = 0;

		
		int dx, dy, inc1, inc2, d, x, y, incX, incY;

		x = x1;
		y = y1;
		if (x1 < x2) {
			incX = 1;
			dx = x2 - x1;
		} else {
			incX = -1;
			dx = x1 - x2;
		}
		
		if (y1 < y2) {
			incY = 1;
			dy = y2 - y1;
		} else {
			incY = -1;
			dy = y1 - y2;
		}
		
		line[pIndexCounter][0] = x;
		line[pIndexCounter][1] = y;

			
		// Steps along the longer axis. For example, (0,0) to (3,1) gives dx 3, dy 1 and a starting
		// d of -1, yielding (0,0), (1,0), (2,1), (3,1). Equal spans take the y branch.
		if (dx > dy) {

			inc1 = (dy - dx) * 2;
			inc2 = dy * 2;
			d = inc2 - dx;
			
			while (x != x2) {
				pIndexCounter++;
				
				if (d >= 0) {
					x += incX;
					y += incY;
					
					d += inc1;
				} else {

					d += inc2;
					x += incX;
				}

				line[pIndexCounter][0] = x;
				line[pIndexCounter][1] = y;
			}
		} else {
			// dy >= dx

			inc1 = (dx - dy) * 2;
			inc2 = dx * 2;
			d = inc2 - dy;

			while (y != y2) {
				pIndexCounter++;
				
				if (d >= 0) {
					x += incX;
					y += incY;

					d += inc1;
				} else {

					d += inc2;
					y += incY;
				}

				line[pIndexCounter][0] = x;
				line[pIndexCounter][1] = y;
			}

		}

		return line;
	}
}
