using System.Collections.Generic;
using UnityEngine;
 
/// <summary>
/// Ear-clipping triangulation in the XY plane: z of every point is ignored, and the returned
/// indices point into the input list.
/// </summary>
public static class Triangulate
{	
	//Uses the clockwise property to find out how we take care of the vertices
	//Returns an array of indices to pass to the mesh.triangles
	public static int[] Points(List<Vector3> points)
	{
		//Die if there aren't enough vertices, but this should never happen
		if (points.Count < 3)
		{
			// Fewer than three points give an empty array, not an error.
			return new int[0];
		}
		
		List<int> indices = new List<int>();
		int nbVert = points.Count;
		// V holds the input indices of the vertices still in the polygon; clipped ears are removed
		// from it, so only its first nv entries are live.
		int[] V = new int[nbVert];

		//Upside down meshes are the same as right side up meshes but with the triangles
		//Facing the wrong direction.  The easiest way to make something upside down is
		//By reversing the vertices.  This will not affect triangulation
		//But we can do the triangulation clockwise, which will instead face the triangles
		//The correct direction and point the normals downward.

		//First we need to know the direction of the vertex array
		//Right side up, we need the triangle to face upright
		//Upside down, we need the triangle to face downwards
		//(This will require us to reverse the vertices)
		if (Area(points) > 0)
		{
			//Counting forwards gets the right triangle direction
			for (int i = 0; i < nbVert; i++)
			{
				V[i] = i;
			}
		}
		else
		{
			//Counting in reverse gets the upside down triangle direction
			for (int i = 0; i < nbVert; i++)
			{
				V[i] = (nbVert - 1) - i;
			}
		}

		// nv drops by one per clipped ear, so an n-gon yields n-2 triangles, e.g. 5 points give 3
		// triangles and 9 indices.
		int nv = nbVert;

		//We count the total triangle angles.  If it is taking too long to calculate, stop execution.
		//n(n-2) is the way to calculate the total triangle angle sum, so we use (2*n) to leave some
		//leeway.
		int totalAngleCount = 2 * nv;

		// previous and next verts (for comparison with V)
		int v = nv - 1;

		//Loop to test each vertex
		while (nv > 2)
		{
			//Die if there are too many vertices (should never happen)
			if(totalAngleCount-- <= 0)
			{
				// After 2*nv tries in a row with no ear (e.g. self-crossing or colinear points),
				// only the triangles clipped so far are returned.
				return indices.ToArray();
			}

			//Start from the previous vertex, wrapping around to the start of the polygon
			int u = v;
			// u, v, w are three consecutive slots of V, wrapping to 0 at nv; v moves on each pass,
			// so every vertex gets tried as the ear tip.
			if (u >= nv)
			{
				u = 0;
			}

			v = u + 1;
			if (nv <= v)
			{
				v = 0;
			}

			int w = v + 1;
			if(nv <= w)
			{
				w = 0;
			}
			
			//Create a  new triangle suing this vertex set
			if (Snip(points, u, v, w, nv, V))
			{
				//Local variables that the calculation will make
				int a, b, c, s, t;

				//get the next three vertex's indices
				a = V[u];
				b = V[v];
				c = V[w];

				//Add the indices to the indices list
				indices.Add(a);
				indices.Add(b);
				indices.Add(c);

				//update this vertex's place in the polygon
				for (s = v, t = v + 1; t < nv; s++, t++)
				{
					// Shifting the tail left drops the ear tip, e.g. V={0,1,2,3} with v=1 becomes
					// {0,2,3}.
					V[s] = V[t];
				}

				// The counter is reset after each ear, so the limit bounds only consecutive
				// failures.
				nv--;
				
				//refresh the angle counter after every successful triangle
				totalAngleCount = 2 * nv;
			}
		}
		
		//We find the incorrect direction since we added each successive triangle the other way, so
		//we need to flip the list.
		indices.Reverse();
		return indices.ToArray();
	}
	
	/// <summary>
	/// Shoelace formula on x and y: positive for counter-clockwise order, e.g. (0,0),(1,0),(0,1)
	/// gives 0.5.
	/// </summary>
	private static float Area(List<Vector3> points)
	{
		int n = points.Count;
		float A = 0.0f;
		for (int p = n - 1, q = 0; q < n; p = q++) 
		{
			//Create two new vertices to compare them
			Vector3 vertPrev = points[p];
			Vector3 vertCur = points[q];
			
			//Algorithm for finding the area of a polygon
			A += (vertPrev.x * vertCur.y) - (vertCur.x * vertPrev.y);
		}
		return A * 0.5f;
	}
 
	/// <summary>
	/// An ear is accepted only if u-v-w turns counter-clockwise by at least Epsilon and no other
	/// live vertex lies in it; colinear and reflex corners are rejected.
	/// </summary>
	private static bool Snip(List<Vector3> points, int u, int v, int w, int n, int[] V)
	{
		//Local integer for our loop below
		int s;

		//create vector3s so we can do the Cross calculation with them, then put them back into Vector2s.
		Vector3 vertU = points[V[u]];
		Vector3 vertV = points[V[v]];
		Vector3 vertW = points[V[w]];

		//Do the Cross calculation, get our As and Bs
		if (Mathf.Epsilon > (((vertV.x - vertU.x) * (vertW.y - vertU.y)) - ((vertV.y - vertU.y) * (vertW.x - vertU.x))))
		{
			return false;
		}
		
		//We enumerate through all the vertices
		for (s = 0; s < n; s++)
		{
			//Exclude any vertex found in our vector array in the first three spots.
			if ((s == u) || (s == v) || (s == w))
			{
				continue;
			}
			Vector3 vertS = points[V[s]];

			//As long as V isn't inside UVW, we continue the loop as normal
			if (InsideTriangle(vertU, vertV, vertW, vertS))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Vector3 arguments convert to Vector2, dropping z. A point on an edge counts as inside, so a
	/// vertex touching the ear blocks it.
	/// </summary>
	private static bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
	{
		float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
		float cCROSSap, bCROSScp, aCROSSbp;

		//Set our A B and C values to the vertices we have passed in
		ax = C.x - B.x;
		ay = C.y - B.y;
		bx = A.x - C.x;
		by = A.y - C.y;
		cx = B.x - A.x;
		cy = B.y - A.y;
		apx = P.x - A.x;
		apy = P.y - A.y;
		bpx = P.x - B.x;
		bpy = P.y - B.y;
		cpx = P.x - C.x;
		cpy = P.y - C.y;

		//Cross products
		aCROSSbp = ax * bpy - ay * bpx;
		cCROSSap = cx * apy - cy * apx;
		bCROSScp = bx * cpy - by * cpx;
		return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
	}
}
