// The Toon library's short example: a property that sets an outline width and its keyword on a material.
using System;
using CALNELIA.Toon;
using UnityEngine;

public class OutlineWidth : Property<float, bool>
{
    public OutlineWidth() : base(new Uniform("_OutlineWidth"), "_OUTLINE_ON") { }

    public override void SetValue(Material material, float valueM, bool valueS)
    {
        material.SetFloat(uniform.name, valueM);
        // The bool turns every keyword on or off, so the width and its keyword change together.
        foreach (var keyword in keywords)
        {
            if (valueS) material.EnableKeyword(keyword);
            else material.DisableKeyword(keyword);
        }
    }
}

public static class ToonExample
{
    public static void Run()
    {
        var material = new Material();
        var outline = new OutlineWidth();
        // Prints _OutlineWidth=0.02 with _OUTLINE_ON listed, then 0 with an empty list, since
        // DisableKeyword removes the keyword.
        foreach (var on in new[] { true, false })
        {
            outline.SetValue(material, on ? 0.02f : 0, on);
            Console.WriteLine($"{outline.uniform.name}={material.GetFloat(outline.uniform.name)} keywords=[{string.Join(",", material.shaderKeywords)}]");
        }
    }
}
