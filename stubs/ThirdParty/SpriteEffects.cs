// Stand-in for the 2DxFX sprite effects: components whose enabled state turns the effect on or
// off. No shader runs here; the colour settings are only kept.
using UnityEngine;

public class _2dxFX_Negative : Behaviour { }

public class _2dxFX_GrayScale : Behaviour { }

public class _2dxFX_Blur : Behaviour { }

public class _2dxFX_ColorRGB : Behaviour
{
    public float _ColorR, _ColorG, _ColorB;
}

public class _2dxFX_Outline : Behaviour
{
    public Color _ColorX = Color.white;
    public float _OutLineSpread = 0.004f;
}
