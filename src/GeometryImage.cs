/*
 * Draws a UI Image as a plain sprite quad, a filled disc, a filled ring, or a supplied Mesh,
 * chosen by drawType, by overriding OnPopulateMesh. Disc and ring modes fill the shared verts and
 * uvs arrays in CircleShapeTex or RingShapeTex. They then copy the returned count of entries into
 * the VertexHelper and add fan or strip triangles. Awake sizes those arrays, and the builders call
 * it again when the arrays are too short. fillAmount and fillClockwise trim the disc and ring to
 * an arc that starts at the top. Each property setter marks the graphic dirty only when
 * SetPropertyUtility reports a real change, which triggers a rebuild.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]
[ExecuteInEditMode]
public sealed class GeometryImage : Image
{
    public enum DrawType{
        Normal,//普通Image
        Circle,//圆弧
        Ring,//环形
        CustomMesh  //自定义Mesh
    }

    //图片顶点
    private Vector3[] verts;

    //uv点
    private Vector2[] uvs;

    //自定义Mesh
    [SerializeField]
    private Mesh m_mesh;

    //绘制类型
    [SerializeField]
    private DrawType m_drawType = DrawType.Normal;

    //内部半径
    [Range(0, 1)]
    [SerializeField]
    private float m_innerRadius;

    //外部半径
    [Range(0, 1)]
    [SerializeField]
    private float m_outerRadius = 1;

    //uv偏移
    [SerializeField]
    private Vector2 m_uvOffset;

    //分段数
    [SerializeField]
    private int m_sideVertexCount = 32;

    //自定义Mesh
    public Mesh mesh
    {
        get { return m_mesh; }
        set
        {
            // SetClass returns true only when the reference differs, so SetAllDirty, which marks
            // layout, vertices and material dirty, runs only on a real change.
            if (SetPropertyUtility.SetClass(ref m_mesh, value))
                SetAllDirty();
        }
    }

    public DrawType drawType
    {
        get { return m_drawType; }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_drawType, value))
                SetAllDirty();
        }
    }

    public float innerRadius
    {
        get { return m_innerRadius; }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_innerRadius, value))
                SetAllDirty();
        }
    }

    public float outerRadius
    {
        get { return m_outerRadius; }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_outerRadius, value))
                SetAllDirty();
        }
    }

    public Vector2 uvOffset
    {
        get { return m_uvOffset; }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_uvOffset, value))
                SetAllDirty();
        }
    }

    public int sideVertexCount
    {
        get { return m_sideVertexCount; }
        set
        {
            // A new count takes effect at the next rebuild: the disc and ring builders call Awake
            // to grow verts and uvs when the current arrays are too short, and keep longer ones as
            // they are.
            if (SetPropertyUtility.SetStruct(ref m_sideVertexCount, value))
                SetAllDirty();
        }
    }

    //awake和onenable的区别，awake是第一次加载，onenable是每次呼出该script
    protected sealed override void Awake()
    {
        //初始化顶点和uv坐标，为下面Add进vertices做准备
        if (drawType == DrawType.Ring)
        {
            // A ring stores an outer and an inner vertex per step: a full ring writes 2n entries
            // and a partial one 2*ceil(fillAmount*n)+2, at most 2n+2; for example n=32 gives 66
            // slots.
            verts = new Vector3[m_sideVertexCount * 2 + 2];
            uvs = new Vector2[m_sideVertexCount * 2 + 2];
        }
        else if (drawType == DrawType.Circle)
        {
            // A circle has the centre, n rim points and one spare. Full fill writes n+1 entries
            // and partial fill up to n+2. Both sizes use m_sideVertexCount as it stands when Awake
            // runs; the builders run Awake again when the draw type or count needs more.
            verts = new Vector3[m_sideVertexCount + 2];
            uvs = new Vector2[m_sideVertexCount + 2];
        }

        // Normal and CustomMesh allocate nothing here; their builders do not use verts or uvs.
        if (verts != null)
        {
            //清空顶点和uv坐标
            for (int i = 0; i < verts.Length; i++)
            {
                // The shape builders assign only x and y of each vertex, so z stays at the zero
                // written here.
                verts[i] = Vector3.zero;
                uvs[i] = Vector2.zero;
            }
        }
    }

    //生成图形
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // Every case rebuilds the whole VertexHelper; Normal without a sprite hands over to the
        // base Image.
        switch (drawType)
        {
            case DrawType.Normal:
                if (overrideSprite == null)
                {
                    base.OnPopulateMesh(toFill);
                    return;
                }
                GenerateQuadSprite(toFill, preserveAspect);
                break;
            case DrawType.CustomMesh:
                GenerateMeshSprite(toFill, preserveAspect);
                break;
            case DrawType.Ring:
                GenerateRingFilled(toFill, preserveAspect);
                break;
            case DrawType.Circle:
                GenerateTexCircleFilled(toFill, preserveAspect);
                break;
        }
    }

    //生成环形图片
    //生成Circle的方式修改uv坐标有问题所以才有GenerateTexCircleFilled函数的生成
    //内部的三角形生成和传统的圆形生成方式不一样
    private void GenerateRingFilled(VertexHelper toFill, bool lPreserveAspect)
    {
        // Clearing first means a fillAmount below 0.001 leaves an empty mesh rather than the
        // previous geometry.
        toFill.Clear();
        if (fillAmount < 0.001f)
            return;

        // size is used only for the aspect step; with no sprite it is zero and
        // GetDrawingDimensions skips that step.
        var size = overrideSprite == null ? Vector2.zero : new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);
        var r = GetDrawingDimensions(lPreserveAspect, size);
        //缩小UV，要不然范围>1，图片overflow会导致circle周围有不透明像素
        Vector4 outer = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        // outer becomes (u, v, width, height) of the sprite's UV rect, which RingShapeTex maps the
        // unit circle into; with no sprite all four are zero, so every UV equals uvOffset.
        outer.z -= outer.x;
        outer.w -= outer.y;

        var color = this.color;
        int numPoints = sideVertexCount;
        // numPoints is passed by ref and comes back doubled, as 2n for a full ring or
        // 2*ceil(fillAmount*n) for a partial one, and it bounds the triangle loop below.
        if (verts == null || verts.Length < numPoints * 2 + 2) Awake();
        var vCount = RingShapeTex(ref numPoints, r, outer);

        //添加顶点和uv
        for (int i = 0; i < vCount; i++)
        {
            toFill.AddVert(verts[i], color, uvs[i]);
        }

        //绘制三角形
        for (int i = 0; i < numPoints; i += 2)
        {
            if (fillAmount == 1)
            {
                //nPoints + 2，添加最后一个三角形
                //nPoints-1,3i<0，索引需要为正数，nPoints+1指向数组倒数第二个，倒数第一个为0
                toFill.AddTriangle(i, i + 1, i + 2 == numPoints ? 0 : i + 2);
                toFill.AddTriangle(i + 3 == numPoints + 1 ? 1 : i + 3, i + 2 == numPoints ? 0 : i + 2, i + 1);
            }
            else
            {
                //可能nPoints没有参与循环，那么重新生成一些三角形，绘制nPoints未参与循环的剩余数量
                if (fillClockwise)
                {
                    toFill.AddTriangle(i, i + 1, i + 2);
                    toFill.AddTriangle(i + 3, i + 2, i + 1);
                }
                else
                {
                    toFill.AddTriangle(i + 2, i + 1, i);
                    toFill.AddTriangle(i + 1, i + 2, i + 3);
                }
            }
        }
    }
 
    //生成圆形图片,背景贴图是和图形一致的形状，当前仅可以做出360度填充圆形图案，如果做进一步按百分比填充，uv会有问题
    //原因是背景贴图是按照一般形状算的，加了角度之后uv位置计算有问题，应该计算的uv是所有顶点之间的位置，而不仅仅是球心一个位置
    private void GenerateTexCircleFilled(VertexHelper toFill, bool lPreserveAspect)
    {
        toFill.Clear();
        if (fillAmount < 0.001f)
            return;

        var size = overrideSprite == null ? Vector2.zero : new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);
        var r = GetDrawingDimensions(lPreserveAspect, size);
        ////缩小UV，要不然范围>1，图片overflow会导致circle周围有不透明像素
        Vector4 outer = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        outer.z -= outer.x;
        outer.w -= outer.y;

        var color = this.color;

        int numPoints = sideVertexCount;
        // A disc needs the centre plus at most n+1 rim slots; CircleShapeTex returns the vertex
        // count and leaves numPoints as the number of fan triangles.
        if (verts == null || verts.Length < numPoints + 2) Awake();
        var vCount = CircleShapeTex(ref numPoints, r, outer);

        //添加顶点和uv
        for (int i = 0; i < vCount; i++)
        {
            toFill.AddVert(verts[i], color, uvs[i]);
        }

        // Fan triangles share centre vertex 0; rim vertices run 1..numPoints for a full disc, or
        // 1..numPoints+1 for a partial one.
        for (int i = 1; i <= numPoints; i++)
        {
            if (fillAmount == 1)
            {
                //nPoints + 2，添加最后一个三角形
                //nPoints-1,3i<0，索引需要为正数，nPoints+1指向数组倒数第二个，倒数第一个为0
                if (fillClockwise)
                    toFill.AddTriangle(0, i, i + 1 == numPoints + 1 ? 1 : i + 1);
                else
                    toFill.AddTriangle(i + 1 == numPoints + 1 ? 1 : i + 1, i, 0);
            }
            else
            {
                //可能nPoints没有参与循环，那么重新生成一些三角形，绘制nPoints未参与循环的剩余数量
                if (fillClockwise)
                {
                    toFill.AddTriangle(0, i, i + 1);
                }
                else
                {
                    toFill.AddTriangle(i + 1, i, 0);
                }
            }
        }
    }

    /// <summary>
    /// Fills verts and uvs with alternating outer (even) and inner (odd) points on an ellipse sized
    /// by r and scaled by outerRadius and innerRadius. The ellipse is centred on the local origin
    /// rather than at r's position, and the method returns how many entries it wrote.
    /// </summary>
    public int RingShapeTex(ref int numPoints, Rect r, Vector4 offset)
    {
        //加上图片填充的偏移，免得有细线问题
        offset.z /= 2;
        offset.w /= 2;

        //大于0.5f的角度求sinf得到是个负数
        float rad = Mathf.PI / numPoints;
        float halfX = r.width / 2;
        float halfY = r.height / 2;

        //总顶点数,返回顶点数量;用两个点可以求一个三角形，然后围成圆形
        int count = 0;
        //判断是否完全填充
        if (fillAmount == 1)
        {
            //外部半径加一个三角形
            numPoints = numPoints * 2;
            //闭合
            count = numPoints;

            float rad_numPoint;
            float x;
            float y;
            float sin;
            float cos;
            for (int i = 0; i < numPoints; i += 2)
            {
                rad_numPoint = i * rad;
                sin = Mathf.Sin(rad_numPoint);
                cos = Mathf.Cos(rad_numPoint);
                // sin drives x and cos drives y, so angle 0 is the top of the shape and positive
                // angles move right.
                x = halfX * sin;
                y = halfY * cos;

                verts[i].x = x * outerRadius;
                verts[i].y = y * outerRadius;
            
                verts[i + 1].x = x * innerRadius;
                verts[i + 1].y = y * innerRadius;

                //加uv偏移可以让uv处于偏移之后的范围内
                uvs[i].x = offset.x + offset.z * (sin * outerRadius + 1) + uvOffset.x;
                uvs[i].y = offset.y + offset.w * (cos * outerRadius + 1) + uvOffset.y;
                uvs[i + 1].x = offset.x + offset.z * (sin * innerRadius + 1) + uvOffset.x;
                uvs[i + 1].y = offset.y + offset.w * (cos * innerRadius + 1) + uvOffset.y;
            }
        }
        else
        {
            // -1 mirrors the arc to the left, so the fill runs counter-clockwise.
            var clockwise = fillClockwise ? 1 : -1;
            //半闭合需要添加开口端的两个点
            numPoints = Mathf.CeilToInt(fillAmount * numPoints);
            numPoints = numPoints * 2;
            count = numPoints + 2;
            float max = Mathf.PI * 2 * fillAmount;
            float rad_numPoint;
            float rad_clock;
            float x;
            float y;
            float sin;
            float cos;
            for (int i = 0; i < numPoints + 2; i += 2)
            {
                rad_numPoint = i * rad;
                if (rad_numPoint > max)
                    rad_numPoint = max;
                rad_clock = rad_numPoint * clockwise;
                sin = Mathf.Sin(rad_clock);
                cos = Mathf.Cos(rad_clock);
                x = halfX * sin;
                y = halfY * cos;

                verts[i].x = x * outerRadius;
                verts[i].y = y * outerRadius;

                verts[i + 1].x = x * innerRadius;
                verts[i + 1].y = y * innerRadius;

                //加uv偏移可以让uv处于偏移之后的范围内
                uvs[i].x = offset.x + offset.z * (sin * outerRadius + 1) + uvOffset.x;
                uvs[i].y = offset.y + offset.w * (cos * outerRadius + 1) + uvOffset.y;
                uvs[i + 1].x = offset.x + offset.z * (sin * innerRadius + 1) + uvOffset.x;
                uvs[i + 1].y = offset.y + offset.w * (cos * innerRadius + 1) + uvOffset.y;
            }
        }
        return count;
    }

    /// <summary>
    /// Writes a disc with index 0 as the centre and rim points from index 1, on an ellipse sized by
    /// r and centred on the local origin, and returns the number of entries to use.
    /// </summary>
    public int CircleShapeTex(ref int numPoints, Rect r, Vector4 offset)
    {
        //加上图片填充的偏移，免得有细线问题
        offset.z /= 2;
        offset.w /= 2;
        // Each index here is one rim point, so the step is the full 2PI/n.
        float rad = Mathf.PI * 2 / numPoints;
        float halfX = r.width / 2;
        float halfY = r.height / 2;
        float sin;
        float cos;
        float rad_numPoint;
        //总顶点数,返回顶点数量;用两个点可以求一个三角形，然后围成圆形
        int count = 0;
        if (fillAmount == 1)
        {
            //第一个点为原点
            count = numPoints + 1;
            for (int i = 0; i < numPoints; i++)
            {
                rad_numPoint = i * rad;
                sin = Mathf.Sin(rad_numPoint);
                cos = Mathf.Cos(rad_numPoint);
                verts[i + 1].x = halfX * sin;
                verts[i + 1].y = halfY * cos;

                //加uv偏移可以让uv处于偏移之后的范围内
                uvs[i + 1].x = offset.x + offset.z * (sin + 1) + uvOffset.x;
                uvs[i + 1].y = offset.y + offset.w * (cos + 1) + uvOffset.y;
            }
        }
        else
        {
            var clockwise = fillClockwise ? 1 : -1;
            // A partial disc needs ceil(fillAmount*n)+1 rim points so the last edge lands on the
            // fill angle; n=32 with 0.3 gives 10 steps and 11 rim points from 0 to 108 degrees,
            // for a count of 12.
            numPoints = Mathf.CeilToInt(fillAmount * numPoints);
            //第一个点为原点,需要加一个闭合所以count+1
            count = numPoints + 2;
            float max = Mathf.PI * 2 * fillAmount;
            float x;
            float y;
            for (int i = 0; i < numPoints + 1; i++)
            {
                rad_numPoint = i * rad * clockwise;
                // Multiplying back by clockwise compares the unsigned angle, so the clamp works in
                // both directions.
                if (rad_numPoint * clockwise > max)
                    rad_numPoint = max * clockwise;
                sin = Mathf.Sin(rad_numPoint);
                cos = Mathf.Cos(rad_numPoint);
                x = halfX * sin;
                y = halfY * cos;
                verts[i + 1].x = x;
                verts[i + 1].y = y;

                //加uv偏移可以让uv处于偏移之后的范围内
                uvs[i + 1].x = offset.x + offset.z * (sin + 1) + uvOffset.x;
                uvs[i + 1].y = offset.y + offset.w * (cos + 1) + uvOffset.y;
            }
        }
        //原点uv将偏移的一部分也算进去了
        verts[0] = Vector3.zero;
        // The centre UV is the middle of the sprite's UV rect (x plus the halved width) plus
        // uvOffset.
        uvs[0].x = offset.x + offset.z + uvOffset.x;
        uvs[0].y = offset.y + offset.w + uvOffset.y;
        return count;
    }

    //生成自定义的Mesh
    private void GenerateMeshSprite(VertexHelper vh, bool lPreserveAspect)
    {
        vh.Clear();
        if (mesh == null)
            return;

        //顶点数量
        int count = mesh.vertices.Length;
        // Fewer than three vertices cannot form a triangle, so the mesh is left empty.
        if (count < 3)
        {
            return;
        }
        var size = overrideSprite == null ? Vector2.zero : new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);
        Rect r = GetDrawingDimensions(lPreserveAspect, size);
        Vector4 v = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;

        v.z -= v.x;
        v.w -= v.y;

        var color = this.color;
        Vector3[] meshVerts = mesh.vertices;
        Vector2[] meshUVs = mesh.uv;
        int[] meshTriangles = mesh.triangles;
        for (int i = 0; i < count; i++)
        {
            // The mesh is read in its XZ plane: x and z are negated, scaled by the rect size and
            // offset by the rect corner, and y is ignored; for example, a mesh x of -1 lands on
            // the rect's right edge.
            float x = r.x + r.width * -meshVerts[i].x;
            float y = r.y + r.height * -meshVerts[i].z;
            // Mesh UVs in 0..1 map into the sprite's UV rect, so mesh.uv needs at least as many
            // entries as there are vertices.
            vh.AddVert(new Vector2(x, y), color, new Vector2(v.x + v.z * meshUVs[i].x, v.y + v.w * meshUVs[i].y));
        }
        // Triangle indices pass through unchanged, so they must refer to the vertices just added.
        for (int i = 0; i < meshTriangles.Length; i += 3)
        {
            vh.AddTriangle(meshTriangles[i],
                meshTriangles[i + 1],
                meshTriangles[i + 2]);
        }
    }

    //绘制Sprite四边形
    private void GenerateQuadSprite(VertexHelper vh, bool lPreserveAspect)
    {
        var v = GetDrawingDimensionsQuad(lPreserveAspect);
        var outer = overrideSprite != null ? DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        var color = this.color;

        // Corners go bottom-left, top-left, top-right, bottom-right with matching outer-UV
        // corners, and the triangles 0-1-2 and 2-3-0 cover the quad.
        vh.Clear();
        vh.AddVert(new Vector3(v.x, v.y), color, new Vector2(outer.x, outer.y));
        vh.AddVert(new Vector3(v.x, v.w), color, new Vector2(outer.x, outer.w));
        vh.AddVert(new Vector3(v.z, v.w), color, new Vector2(outer.z, outer.w));
        vh.AddVert(new Vector3(v.z, v.y), color, new Vector2(outer.z, outer.y));

        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
    }

    //绘制修正尺寸
    private Vector4 GetDrawingDimensionsQuad(bool shouldPreserveAspect)
    {
        // Padding becomes fractions of the sprite size and is applied to the pixel-adjusted rect,
        // so trimmed transparent borders are not stretched; a width of 100 with left padding 10
        // and right padding 5 gives 0.1 and 0.95.
        var padding = overrideSprite == null ? Vector4.zero : DataUtility.GetPadding(overrideSprite);
        var size = overrideSprite == null ? Vector2.zero : new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);

        var r = GetPixelAdjustedRect();
        int spriteW = Mathf.RoundToInt(size.x);
        int spriteH = Mathf.RoundToInt(size.y);

        var v = new Vector4(
                padding.x / spriteW,
                padding.y / spriteH,
                (spriteW - padding.z) / spriteW,
                (spriteH - padding.w) / spriteH);

        // Preserving aspect shrinks one side to the sprite ratio and shifts it by the pivot: a
        // 200x100 sprite in a 100x100 rect becomes 100x50, moved up 25 when pivot y is 0.5.
        if (shouldPreserveAspect && size.sqrMagnitude > 0.0f)
        {
            var spriteRatio = size.x / size.y;
            var rectRatio = r.width / r.height;

            if (spriteRatio > rectRatio)
            {
                var oldHeight = r.height;
                //r为RectTransform,用绝对坐标处理最好
                r.height = r.width * (1.0f / spriteRatio);
                r.y += (oldHeight - r.height) * rectTransform.pivot.y;
            }
            else
            {
                var oldWidth = r.width;
                r.width = r.height * spriteRatio;
                r.x += (oldWidth - r.width) * rectTransform.pivot.x;
            }
        }

        // The result is (xMin, yMin, xMax, yMax), not a position and size.
        v = new Vector4(
            r.x + r.width * v.x,
            r.y + r.height * v.y,
            r.x + r.width * v.z,
            r.y + r.height * v.w);

        return v;
    }
 
    //绘制修正尺寸
    private Rect GetDrawingDimensions(bool shouldPreserveAspect)
    {
        var padding = overrideSprite == null ? Vector4.zero : DataUtility.GetPadding(overrideSprite);
        var size = overrideSprite == null ? Vector2.zero : new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);

        var r = GetPixelAdjustedRect();
        int spriteW = Mathf.RoundToInt(size.x);
        int spriteH = Mathf.RoundToInt(size.y);

        var v = new Rect(
                padding.x / spriteW,
                padding.y / spriteH,
                (spriteW - padding.z) / spriteW,
                (spriteH - padding.w) / spriteH);

        if (shouldPreserveAspect && size.sqrMagnitude > 0.0f)
        {
            var spriteRatio = size.x / size.y;
            var rectRatio = r.width / r.height;

            if (spriteRatio > rectRatio)
            {
                var oldHeight = r.height;
                //r为RectTransform,用绝对坐标处理最好
                r.height = r.width * (1.0f / spriteRatio);
                r.y += (oldHeight - r.height) * rectTransform.pivot.y;
            }
            else
            {
                var oldWidth = r.width;
                r.width = r.height * spriteRatio;
                r.x += (oldWidth - r.width) * rectTransform.pivot.x;
            }
        }

        // Same values as GetDrawingDimensionsQuad packed into a Rect, so width and height hold the
        // right and top edges rather than a size.
        v = new Rect(
            r.x + r.width * v.x,
            r.y + r.height * v.y,
            r.x + r.width * v.width,
            r.y + r.height * v.height);

        return v;
    }

    //绘制修正尺寸
    private Rect GetDrawingDimensions(bool shouldPreserveAspect, Vector2 size)
    {
        // Only the aspect step is applied, with no padding; the ring and disc builders use just
        // the width and height of the result.
        var r = GetPixelAdjustedRect();
        if (shouldPreserveAspect && size.sqrMagnitude > 0.0f)
        {
            var spriteRatio = size.x / size.y;
            var rectRatio = r.width / r.height;

            if (spriteRatio > rectRatio)
            {
                var oldHeight = r.height;
                //r为RectTransform,用绝对坐标处理最好
                r.height = r.width * (1.0f / spriteRatio);
                r.y += (oldHeight - r.height) * rectTransform.pivot.y;
            }
            else
            {
                var oldWidth = r.width;
                r.width = r.height * spriteRatio;
                r.x += (oldWidth - r.width) * rectTransform.pivot.x;
            }
        }

        return r;
    }

    //绘制修正大小
    private Vector4 GetSpriteSize(Vector2 size)
    {
        // Returns padding as fractions of the rounded sprite size, in the order left, bottom,
        // right edge, top edge.
        var padding = overrideSprite == null ? Vector4.zero : DataUtility.GetPadding(overrideSprite);

        int spriteW = Mathf.RoundToInt(size.x);
        int spriteH = Mathf.RoundToInt(size.y);
        var r = new Vector4(
            padding.x / spriteW,
            padding.y / spriteH,
            (spriteW - padding.z) / spriteW,
            (spriteH - padding.w) / spriteH);

        return r;
    }

    /// <summary>
    /// Each helper assigns and returns true only when the new value differs, which lets the
    /// property setters skip needless rebuilds.
    /// </summary>
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            if (currentValue.r == newValue.r && currentValue.g == newValue.g &&
                currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal; otherwise the current value's Equals decides.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
