// Unlit transparent shader for the green-screen video player: pixels of the video texture within
// _Sensitivity of _MaskCol become transparent, and _Smooth softens the edge.
Shader "Unlit/Transparent Chroma"
{
	Properties
	{
		_MainTex ("Video Texture", 2D) = "white" {}
		_MaskCol ("Mask Colour", Color) = (0, 1, 0, 1)
		_Sensitivity ("Sensitivity", Float) = 0.3
		_Smooth ("Smoothing", Float) = 0.1
	}
	SubShader
	{
		Tags { "Queue"="Transparent" "RenderType"="Transparent" "IgnoreProjector"="True" }
		ZWrite Off
		Blend SrcAlpha OneMinusSrcAlpha

		Pass
		{
			CGPROGRAM
			#pragma vertex vert
			#pragma fragment frag
			#include "UnityCG.cginc"

			sampler2D _MainTex;
			float4 _MainTex_ST;
			float4 _MaskCol;
			float _Sensitivity;
			float _Smooth;

			struct v2f
			{
				float4 pos : SV_POSITION;
				float2 uv : TEXCOORD0;
			};

			v2f vert (appdata_base v)
			{
				v2f o;
				o.pos = UnityObjectToClipPos (v.vertex);
				o.uv = TRANSFORM_TEX (v.texcoord, _MainTex);
				return o;
			}

			fixed4 frag (v2f i) : SV_Target
			{
				fixed4 col = tex2D (_MainTex, i.uv);
				float distanceToMask = distance (col.rgb, _MaskCol.rgb);
				col.a *= smoothstep (_Sensitivity, _Sensitivity + _Smooth, distanceToMask);
				return col;
			}
			ENDCG
		}
	}
}
