//	CShader
using UnityEngine;


// CShader.shParticleAdditive
public sealed class CShader
{
    private static Shader _shParticleAdditive;
    private static Shader _shVertexLit;

	private CShader()
	{
        _shParticleAdditive = Shader.Find("Particles/Additive");
        _shVertexLit = Shader.Find("VertexLit");
	}

    /// <summary>
    /// Building this instance runs the private constructor, so both shader fields are filled by
    /// Shader.Find once, when the class's statics initialize; shParticleAdditive can be replaced
    /// later through its setter.
    /// </summary>
    public static CShader _instance = new CShader();

    public static Shader shParticleAdditive
    {
        get { return _shParticleAdditive; }
        set { _shParticleAdditive = value; }
    }
    public static Shader shVertexLit
    {
        get { return _shVertexLit; }
    }
}
