// <effectEd direct3D="10" profile="fx_4_0" />
float4x4 WorldViewProjection;
Texture2D DiffuseTexture;

SamplerState LinearSampler
{
    Filter = MIN_MAG_MIP_LINEAR;
};

struct VertexShaderOutput
{
    float4 Position : SV_POSITION;
    float2 TexCoord : TEXCOORD0;
};

VertexShaderOutput VS(float4 position : POSITION, float2 texCoord : TEXCOORD0)
{
    VertexShaderOutput output;
    output.Position = mul(position, WorldViewProjection);
    output.TexCoord = texCoord;
    return output;
}

float4 PS(VertexShaderOutput input) : SV_TARGET
{
    return DiffuseTexture.Sample(LinearSampler, input.TexCoord);
}

technique10 Textured
{
    pass Pass0
    {
        SetVertexShader(CompileShader(vs_4_0, VS()));
        SetGeometryShader(NULL);
        SetPixelShader(CompileShader(ps_4_0, PS()));
    }
}
