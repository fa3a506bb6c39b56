/*
 * Holds the field layout as static state: base positions, the mound, the fence polyline and the
 * two dock-out points, all filled by SetBallPark from fixed numbers and the scene's fence node.
 * Other code reads this state through static queries. GetBottomHeight gives the ground height
 * under a point, Fence_check tells whether a move crosses the fence, CollisionBase tests nearness
 * to a base, and the GetBasePos family returns base coordinates. Ground coordinates use X and Z,
 * and each stored Vector2 carries world Z in its y. SetBallPark must run first, because the fence
 * array starts null and the base array starts at zero.
 */
using UnityEngine;


public class BallPark
{
    public static readonly float BASE_DISTANCE               = 27.432f;	// 인접 베이스 이격거리 90Feet
    public static readonly float MOUND_DISTANCE              = 18.44f;
    public static readonly float MOUND_HEIGHT                = 0.15f;
    public static readonly float MOUND_CIR                   = 2.545f;	// 마운드 반지름
    public static readonly float BALLPARK_FOUL_ANGLE         = 45f;		// 홈 베이스에서 펜스까지 페어지역 반각

    public static readonly float BALLPARK_BOTTOM_H           = 0f; // 라인에 맞거나 페어,파울 체크 높이

    /// <summary>
    /// Index order is 0 home, 1 third, 2 second, 3 first, as the Base enum numbers them. Use
    /// BasePos1B/2B/3B when the physical base matters.
    /// </summary>
    public static Vector2[] m_basePosition                      = new Vector2[4];//0 홈, 1 3루, 2 2루, 3 1루


    public static Vector3 m_moundPosition;
    public static Vector3[] m_fencePoint;

    public Transform m_background;						// 타이틀or파이팅 구장


    /// <summary>
    /// Filled by SetBallPark; the stadium decides which entry gets x = -26 and which gets x = +26.
    /// </summary>
    public static Vector3[] m_dockOutPos = new Vector3[2]; // 0 : 1홈팀, 1 : 1원정팀

    public BallPark()
    {
    }

    void SetFencePoint(GameObject fenceObj)
    {
        m_fencePoint = fenceObj.GetComponent<StadiumFence>().Get_Pathpos();
    }


    /// <summary>
    /// Only the dock-out points depend on the stadium argument. The base and mound values are the
    /// same for every stadium, and the fence comes from whatever scene is loaded.
    /// </summary>
    public void SetBallPark( GEnum.STADIUM ballpark )
    {
        // Depends on an object named "FenceNode" existing in the loaded scene. Without it, fenceObj is
        // null and SetFencePoint throws.
        GameObject fenceObj = GameObject.Find("FenceNode");
        SetFencePoint(fenceObj);
        //Base
        //Home
        m_basePosition[ 0 ].x = 0f;
        m_basePosition[ 0 ].y = 0.2f;
        //1b
        m_basePosition[ 3 ].x = 19.44f;
        m_basePosition[ 3 ].y = 20.18f;
        //2b
        m_basePosition[ 2 ].x = 0f;
        m_basePosition[ 2 ].y = 39.663f;
        //3b
        m_basePosition[ 1 ].x = -19.44f;
        m_basePosition[ 1 ].y = 20.18f;
        //Home -> Mound 이격거리
        m_moundPosition = new Vector3( 0f, 0f, MOUND_DISTANCE );
        // These three stadiums put entry 1 on the negative-x side; every other stadium puts entry
        // 0 there.
        if ( ballpark == GEnum.STADIUM.CHAMPIONS ||
             ballpark == GEnum.STADIUM.MOKDONG   ||
             ballpark == GEnum.STADIUM.SIMIN )
        {
            m_dockOutPos[1]    = new Vector3( -26f, 0f, -5f );
            m_dockOutPos[0]    = new Vector3( 26f, 0f, -5f );
        }
        else
        {
            m_dockOutPos[0]    = new Vector3( -26f, 0f, -5f );
            m_dockOutPos[1]    = new Vector3( 26f, 0f, -5f );
        }
    }


    public void DrawBallPark()
    {
    }


    /// <summary>
    /// The ground rises only near the mound. The point is first tested against a square of
    /// half-width MOUND_CIR around (0, MOUND_DISTANCE). Its XZ distance d from that centre then
    /// feeds MOUND_HEIGHT * Sin(((MOUND_CIR - d) / MOUND_CIR) * 90). For example, d = 0 gives the
    /// argument 90 and d = 2.545 gives 0. Points outside the square get BALLPARK_BOTTOM_H.
    /// </summary>
    public static float GetBottomHeight( Vector3 vec )
    {
        float height = BALLPARK_BOTTOM_H;
        if ( vec.x >= -MOUND_CIR && vec.x <= MOUND_CIR && vec.z >= (MOUND_DISTANCE - MOUND_CIR) && vec.z <= (MOUND_DISTANCE + MOUND_CIR) )
        {
            float distance;
            distance = Common.Distance( new Vector2( 0f, MOUND_DISTANCE ), new Vector2( vec.x, vec.z) );
            height   = MOUND_HEIGHT*Common.Sin( ( (MOUND_CIR-distance) / MOUND_CIR)*90);
        }
        return height;
    }


    /// <summary>
    /// Tests the step from before to pos against each fence segment in XZ and returns the crossed
    /// segment's index, or -1. A segment is crossed when collision_line_point1 rates the two points
    /// 1 and -1. When several segments qualify, the highest index wins because the loop does not
    /// stop.
    /// </summary>
    public static int Fence_check( Vector3 before, Vector3 pos )
    {
        int index = -1;
        
        for ( int i = 0 ; i < m_fencePoint.Length - 1 ; i++ )
        {
            int check1 = collision_line_point1( 
                m_fencePoint[ i ].x,
                m_fencePoint[ i ].z,
                m_fencePoint[ i + 1 ].x,
                m_fencePoint[ i + 1 ].z,
                 pos.x,
                 pos.z );
            int check2 = collision_line_point1(
                 m_fencePoint[ i ].x,
                 m_fencePoint[ i ].z,
                 m_fencePoint[ i + 1 ].x,
                 m_fencePoint[ i + 1 ].z,
                before.x,
                before.z );
            if ( check1 != 0 && check2 != 0 && check1 != check2 )
            {
                index = i;
            }
        }
        // Adds 100 when pos is at or above the height held in that fence point's y. For example,
        // crossing segment 3 at that height returns 103, and crossing it below returns 3.
        if ( index >= 0 && m_fencePoint[ index ].y <= pos.y )
        {
            index += 100;
        }
        return index;
    }


    /// <summary>
    /// Returns 0 when the point's projection along the segment falls before p0 or more than 6 units
    /// past p1. Otherwise it returns the side of the infinite line through p0 and p1: 1 for one
    /// side, and -1 for the other side or on the line.
    /// </summary>
    public static int collision_line_point1( float p0_x, float p0_y, float p1_x, float p1_y, float x, float y )
    {
        //직선 시작점 (p0_x, p0_y), 끝점 (p1_x, p1_y)
        //점 좌표(x, y)
        #region 펜스
        float a = p1_y - p0_y;
        float b = p0_x - p1_x;
        float c = p1_x * p0_y - p0_x * p1_y;
        float ans1 = a * x + b * y + c;

        Vector2 direction = new Vector2( p1_x - p0_x, p1_y - p0_y );
        direction.Normalize();

        Vector2 normal  = new Vector2( -(p1_y - p0_y), p1_x - p0_x );
        normal.Normalize();

        // Perpendicular through p0: ans2 >= 0 when the point is at or ahead of p0 along the
        // segment direction.
        float d   = normal.x + p0_x;
        float d01 = normal.y + p0_y;
        a = d01 - p0_y;
        b = p0_x - d;
        c = d * p0_y - p0_x * d01;
        float ans2 = a * x + b * y + c;
        bool vecFlag1 = ans2 >= 0;

        // Pushes the far end 6 units along the segment, widening the accepted span past p1.
        p1_x += direction.x * 6f;
        p1_y += direction.y * 6f;

        // This perpendicular runs in the reverse orientation, so vecFlag2 is true when the point
        // is at or behind the moved end. Equal flags therefore mean the point lies inside the
        // span.
        float d2 = normal.x + p1_x;
        float d3 = normal.y + p1_y;
        a = p1_y - d3;
        b = d2 - p1_x;
        c = p1_x * d3 - d2 * p1_y;
        ans2 = a * x + b * y + c;
        bool vecFlag2 = ans2 >= 0;
        
        if ( vecFlag1 == vecFlag2 )
        {
            if ( ans1 <= 0f )
            {
                return -1;
            }
            if ( ans1 > 0f )
            {
                return 1;
            }
        }
#endregion
        return 0;

    }


    /// <summary>
    /// Tries Base1, Base2 and Base3 in that order and answers for the first one within 0.5 units in
    /// XZ. Front means strictly larger x than that base.
    /// </summary>
    public static int CollisionBase( Vector3 vec )
    {// 해당 베이스의 앞에 있는지(0) 뒤에 있는지(1) 적당히 떨어진 거리에 없는지(-1)
        float distance;

        distance = Common.DistanceXZ( vec, GetBasePos2( Base.Base1 ) );
        if ( distance < 0.5f ) 
        {
            if (vec.x > GetBasePos2( Base.Base1 ).x )
            {
                return 0;
            }
            return 1;
        }
        distance = Common.DistanceXZ( vec, GetBasePos2( Base.Base2 ) );
        if ( distance < 0.5f )
        {
            if ( vec.x > GetBasePos2( Base.Base2 ).x )
            {
                return 0;
            }
            return 1;
        }
        distance = Common.DistanceXZ( vec, GetBasePos2( Base.Base3 ) );
        if ( distance < 0.5f )
        {
            if ( vec.x > GetBasePos2( Base.Base3 ).x )
            {
                return 0;
            }
            return 1;
        }
        return -1;
    }


    public void ViewBallPark()
    {
        Common.View( m_background );
    }


    public static Vector2 GetBasePos(Base b)
    {
        return GetBasePos( ( int )b );
    }

    /// <summary>
    /// Index 4 reads entry 0, home; an index outside 0 to 4 throws.
    /// </summary>
    public static Vector2 GetBasePos(int b)
    {
        if (b == 4)
        {
            return m_basePosition[0];
        }

        return m_basePosition[b];
    }

    public static Vector3 GetBasePos2(Base b)
    {
        return GetBasePos2( ( int )b );
    }

    /// <summary>
    /// Places the stored position on the ground: y becomes 0 and the stored y becomes z.
    /// </summary>
    public static Vector3 GetBasePos2(int b)
    {
        if (b == 4)
        {
            return new Vector3( m_basePosition[0].x, 0.0f, m_basePosition[0].y );
        }
        return new Vector3( m_basePosition[b].x, 0.0f, m_basePosition[b].y );
    }

    public static Vector2 BasePos1B()
    {
        return m_basePosition[3];
    }

    public static Vector2 BasePos2B()
    {
        return m_basePosition[2];
    }

    public static Vector2 BasePos3B()
    {
        return m_basePosition[1];
    }

    public static Vector2 BasePosHome()
    {
        return m_basePosition[0];
    }

    public void HideBallPark()
    {
        Common.Hide(m_background);
    }
}
