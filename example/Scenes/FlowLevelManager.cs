using EduUtils.GameUtil;
using TheKnightsOfUnity.LineRendererPro;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Two level templates, each a FlowLevel over a 3x3 GridRep "grid" of clickable FlowCell
    /// cells named cellXY (row X, column Y), a circle's cell holding a FlowCircle named after its
    /// colour; the line (LineRendererPro and a Renderer) and the effect are prefabs.</summary>
    public static void FlowLevelManager(SceneBuilder b)
    {
        var game = (FlowLevelManager)b.Script;
        b.Clickable(game.restartButton);
        var line = b.Prefab(b.Object("line")).AddComponent<LineRendererPro>();
        line.gameObject.AddComponent<Renderer>();
        var effect = b.Prefab(b.Object("effect"));
        game.levels = new[]
        {
            FlowLevel(b, 0, line, effect, "R.G", "...", "R.G"),
            FlowLevel(b, 1, line, effect, "R..", "G.R", "..G")
        };
    }

    /// <summary>A level from its rows: R and G are the red and green circles, a dot an empty cell.</summary>
    private static FlowLevel FlowLevel(SceneBuilder b, int n, LineRendererPro line, GameObject effect, params string[] rows)
    {
        var level = b.Prefab(b.Object("level" + n)).AddComponent<FlowLevel>();
        level.grid = b.Object<GridRep>("grid", level.gameObject);
        level.linePrefab = line;
        level.effect = effect;
        level.goodFX = SceneBuilder.Clip("goodFX", 1f);
        level.doneLineFX = SceneBuilder.Clip("doneLineFX", 1f);
        for (var x = 0; x < rows.Length; x++)
        {
            for (var y = 0; y < rows[x].Length; y++)
            {
                var cell = b.Object<FlowCell>("cell" + x + y, level.grid.gameObject);
                cell.gameObject.AddComponent<BoxCollider2D>();
                cell.transform.position = new Vector3(y, -x, 0);
                if (rows[x][y] == '.') continue;
                var color = rows[x][y] == 'R' ? FlowColor.RED : FlowColor.GREEN;
                var circle = b.Object<FlowCircle>(color.ToString(), cell.gameObject);
                circle.color = color;
                circle.flowColor = color == FlowColor.RED ? Color.red : new Color(0, 1, 0);
                circle.positionOnGrid = new GridPoint(x, y);
                cell.occupied = true;
            }
        }
        return level;
    }
}
