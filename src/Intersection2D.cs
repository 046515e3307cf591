/*
 * Static 2D hit tests between segments, rectangles, circles and a texture's opaque pixels.
 * LineToRect clips a segment to a rectangle with SpotToRect and four LineToLine edge tests.
 * Check2DTexture walks such clipped endpoints in texture pixel space and returns a random point
 * inside the first opaque run it crosses.
 */
using 	UnityEngine;

public class Intersection2D
{
	// Calculate Intersection point of the lines
	public static bool LineToLine(Vector2 pSourceStart, Vector2 pSourceEnd, Vector2 pTargetStart, Vector2 pTargetEnd, out Vector2 IntersetionPoint)
	{
		// Zero means parallel or collinear lines, or a zero-length segment.
		float divider = (pSourceStart.x - pSourceEnd.x) * (pTargetStart.y - pTargetEnd.y) - (pSourceStart.y - pSourceEnd.y) * (pTargetStart.x - pTargetEnd.x);
		if ( divider == 0 )
		{
			IntersetionPoint.x = 0;
			IntersetionPoint.y = 0;
			return false;
		}

		float line1 = pSourceStart.x * pSourceEnd.y - pSourceStart.y * pSourceEnd.x;
		float line2 = pTargetStart.x * pTargetEnd.y - pTargetStart.y * pTargetEnd.x;
		
		// Example: source (0,0)-(2,2) and target (0,2)-(2,0) give divider -8, line1 0 and line2
		// -4, so x = -8 / -8 = 1, and likewise y = 1.
		IntersetionPoint.x = (line1 * (pTargetStart.x - pTargetEnd.x) - (pSourceStart.x - pSourceEnd.x) * line2) / divider;
		IntersetionPoint.y = (line1 * (pTargetStart.y - pTargetEnd.y) - (pSourceStart.y - pSourceEnd.y) * line2) / divider;
		
		// The point is kept only inside both segments' bounding boxes, padded by 0.1 input units;
		// Is_Between is true when it falls outside.
		bool Is_Between = IntersetionPoint.x < Mathf.Min(pSourceStart.x, pSourceEnd.x) - 0.1f;
		Is_Between = Is_Between || IntersetionPoint.x > Mathf.Max(pSourceStart.x, pSourceEnd.x) + 0.1f;
		Is_Between = Is_Between || IntersetionPoint.x < Mathf.Min(pTargetStart.x, pTargetEnd.x) - 0.1f;
		Is_Between = Is_Between || IntersetionPoint.x > Mathf.Max(pTargetStart.x, pTargetEnd.x) + 0.1f;
		
		if ( Is_Between )
			return false;
		
		Is_Between = IntersetionPoint.y < Mathf.Min(pSourceStart.y, pSourceEnd.y) - 0.1f;
		Is_Between = Is_Between || IntersetionPoint.y > Mathf.Max(pSourceStart.y, pSourceEnd.y) + 0.1f;
		Is_Between = Is_Between || IntersetionPoint.y < Mathf.Min(pTargetStart.y, pTargetEnd.y) - 0.1f;
		Is_Between = Is_Between || IntersetionPoint.y > Mathf.Max(pTargetStart.y, pTargetEnd.y) + 0.1f;
		
		if ( Is_Between )
			return false;

		return true;
	}

	// Check Is the point in rect area or not
	public static bool SpotToRect(Vector2 pSpot, Rect pRect)
	{
		// Strict comparisons, so a point on an edge counts as outside.
		if ( pRect.x < pSpot.x && pRect.xMax > pSpot.x )
		{
			if ( pRect.y < pSpot.y && pRect.yMax > pSpot.y )
				return true;
		}

		return false;
	}

	// Check Is the point in circle are or not
	public static bool PointToCircle( Vector2 pos, Vector2 center, float radius )
	{
		Vector2 p= center - pos;
		if(p.x*p.x + p.y*p.y <= radius*radius)
		{
			return true;
		}
		return false;
	}

	// Check Is the line in circle area or not
	public static bool LineToCircle(Vector2 pos1, Vector2 pos2, Vector2 center, float radius)
	{
		// Equal endpoints would make a equal zero and divide by zero below.
		if (pos1 == pos2)
			return PointToCircle(pos1, center, radius);
		
		// Coefficients of the quadratic in u for points pos1 + u*(pos2 - pos1) on the circle; c is
		// pos1's squared distance to center minus radius squared.
		float a = (pos2.x-pos1.x)*(pos2.x-pos1.x)+(pos2.y-pos1.y)*(pos2.y-pos1.y);
		float b = 2*((pos2.x-pos1.x)*(pos1.x-center.x)+(pos2.y-pos1.y)*(pos1.y-center.y));
		float c = center.x*center.x + center.y*center.y + pos1.x*pos1.x + pos1.y*pos1.y - 2*(center.x*pos1.x+center.y*pos1.y) - radius*radius;
		float deta = b*b - 4*a*c;
		if( deta <= 0)
		{
			return false;
		}
		
		float e = Mathf.Sqrt(deta);
		float u1 = (-b+e)/(2*a);
		float u2 = (-b-e)/(2*a);
		
		// u1 is never below u2; the segment misses only when both roots lie before pos1 or both
		// lie beyond pos2, so a segment inside the circle counts as a hit. Example: pos1 (0,0),
		// pos2 (1,0), center (5,0) and radius 1 give a 1, b -10, c 24 and roots 6 and 4, so false.
		if( u1 < 0 || u1 > 1 || u2<0 || u2>1)
		{
			if( u1<0 && u2<0 || u1>1 && u2>1)
			{
				return false;
			}
		}
		
		return true;
	}

	// Find Intersection points between Line & Rect
	public static bool LineToRect(Vector2 pSourceStart, Vector2 pSourceEnd, Rect pRect, out Vector2 IntersectionStart, out Vector2 IntersectionEnd)
	{
		IntersectionStart.x = 0.0f;
		IntersectionStart.y = 0.0f;
		IntersectionEnd.x = 0.0f;
		IntersectionEnd.y = 0.0f;

		if ( SpotToRect(pSourceStart, pRect) && SpotToRect(pSourceEnd, pRect) )
		{
			IntersectionStart = pSourceStart;
			IntersectionEnd = pSourceEnd;
			return true;
		}
		
		Vector2 IntersetionPoint;
		Vector2 RectPoint1;
		RectPoint1.x = pRect.x;
		RectPoint1.y = pRect.y;
		Vector2 RectPoint2;
		RectPoint2.x = pRect.x;
		RectPoint2.y = pRect.y + pRect.height;
		
		// Edges are tested in the order x, y, x+width, then the y+height side; the first hit fills
		// IntersectionStart, the second fills IntersectionEnd, and two hits end the search.
		int intersectionCount = 0;
		if ( LineToLine(pSourceStart, pSourceEnd, RectPoint1, RectPoint2, out IntersetionPoint) )
		{
			IntersectionStart = IntersetionPoint;
			++intersectionCount;
		}
		RectPoint2.x = pRect.x + pRect.width;
		RectPoint2.y = pRect.y;
		if ( LineToLine(pSourceStart, pSourceEnd, RectPoint1, RectPoint2, out IntersetionPoint) )
		{
			if ( intersectionCount > 0 )
				IntersectionEnd = IntersetionPoint;
			else
				IntersectionStart = IntersetionPoint;
			++intersectionCount;
			if ( intersectionCount == 2 )
				return true;
		}
		RectPoint1.x = pRect.x + pRect.width;
		RectPoint1.y = pRect.y + pRect.height;
		if ( LineToLine(pSourceStart, pSourceEnd, RectPoint1, RectPoint2, out IntersetionPoint) )
		{
			if ( intersectionCount > 0 )
				IntersectionEnd = IntersetionPoint;
			else
				IntersectionStart = IntersetionPoint;
			++intersectionCount;
			if ( intersectionCount == 2 )
				return true;
		}
		RectPoint2.x = pRect.x;
		RectPoint2.y = pRect.y + pRect.height;
		if ( LineToLine(pSourceStart, pSourceEnd, RectPoint1, RectPoint2, out IntersetionPoint) )
		{
			if ( intersectionCount > 0 )
				IntersectionEnd = IntersetionPoint;
			else
				IntersectionStart = IntersetionPoint;
			++intersectionCount;
		}
		if ( intersectionCount == 2 )
		{
			return true;
		}
		
		// With one hit, the endpoint that SpotToRect finds inside becomes IntersectionEnd,
		// otherwise pSourceEnd does.
		if ( intersectionCount == 1 )
		{
			if ( SpotToRect(pSourceStart, pRect) )
				IntersectionEnd = pSourceStart;
			else
				IntersectionEnd = pSourceEnd;
			return true;
		}

		return false;
	}

	// Returns Find Intersection point
	public static bool Check2DTexture(ref Vector2 IntersectionStart, ref Vector2 IntersectionEnd, ref Rect CheckRect, ref Texture2D CheckTexture, ref Vector2 FindPos)
	{
		// Both points are ref and get overwritten with pixel coordinates. Equal endpoints test one
		// pixel, with y flipped to texture rows, and a hit returns the untouched IntersectionEnd
		// as the rect-space point.
		if( IntersectionStart == IntersectionEnd )
		{
			IntersectionStart.x = (IntersectionStart.x - CheckRect.x) / CheckRect.width * CheckTexture.width;
			IntersectionStart.y = (IntersectionStart.y - CheckRect.y) / CheckRect.height * CheckTexture.height;
			IntersectionStart.y = CheckTexture.height - IntersectionStart.y;
			if( CheckTexture.GetPixel(Mathf.CeilToInt(IntersectionStart.x),Mathf.CeilToInt(IntersectionStart.y)).a != 0 )
			{
				FindPos = IntersectionEnd;
				return true;
			}
			return false;
		}
		
		IntersectionStart.x = (IntersectionStart.x - CheckRect.x) / CheckRect.width * CheckTexture.width;
		IntersectionStart.y = (IntersectionStart.y - CheckRect.y) / CheckRect.height * CheckTexture.height;
		IntersectionEnd.x = (IntersectionEnd.x - CheckRect.x) / CheckRect.width * CheckTexture.width;
		IntersectionEnd.y = (IntersectionEnd.y - CheckRect.y) / CheckRect.height * CheckTexture.height;
		
		float MaxCheck = 50;
		float temp1 = Mathf.Abs(IntersectionEnd.x - IntersectionStart.x);
		float temp2 = Mathf.Abs(IntersectionEnd.y - IntersectionStart.y);
		// The sample count is 50 unless either axis spans under 50 pixels, in which case it is the
		// longer span rounded up, at least 2: spans 30 and 120 give 120, and spans 30 and 10 give
		// 30.
		if( temp1 < 50 || temp2 < 50 )
		{
			MaxCheck = Mathf.Ceil(Mathf.Max(Mathf.Max(temp1,temp2),2));
		}
		int tempX = 0, tempY = 0;
		bool isInWall = false;
		int saveX = 0,saveY = 0;
		// Samples stop just short of End. The first opaque pixel is saved, then the loop stops at
		// the next transparent one, leaving tempX and tempY there or at the last sample.
		for( float count = 0 ; count < MaxCheck ; ++count )
		{
			tempX = (int)Mathf.Lerp(IntersectionStart.x, IntersectionEnd.x, count / MaxCheck);
			tempY = (int)Mathf.Lerp(IntersectionStart.y, IntersectionEnd.y, count / MaxCheck);
			tempY = CheckTexture.height - tempY;
			if(!isInWall)
			{
				if(CheckTexture.GetPixel(tempX,tempY).a != 0)
				{
					saveX = tempX;
					saveY = tempY;
					isInWall = true;
				}
				continue;
			}
			if(isInWall)
			{
				if(CheckTexture.GetPixel(tempX,tempY).a == 0)
				{
					break;
				}
			}
		}
		
		if( isInWall )
		{
			// Integer Random.Range excludes its upper bound; x and y are drawn separately, then
			// mapped back to rect space with the y flip undone.
			if( saveX < tempX )
				FindPos.x = Random.Range(saveX, tempX);
			else
				FindPos.x = Random.Range(tempX, saveX);
			
			if( saveY < tempY )
				FindPos.y = Random.Range(saveY, tempY);
			else
				FindPos.y = Random.Range(tempY, saveY);
			
			FindPos.x = CheckRect.x + FindPos.x / CheckTexture.width * CheckRect.width;
			FindPos.y = CheckRect.y + CheckRect.height - FindPos.y / CheckTexture.height * CheckRect.height;
		}

		return isInWall;
	}
}
