/*
 * Checks that OutlineWidth writes its value to the material's _OutlineWidth float and turns the
 * _OUTLINE_ON keyword on or off with its flag.
 */
using UnityEngine;
using Xunit;

public class ToonTests
{
    [Fact]
    public void APropertySetsItsUniformAndKeywordsOnAMaterial()
    {
        var material = new Material();
        var outline = new OutlineWidth();
        outline.SetValue(material, 0.5f, true);
        Assert.Equal(0.5f, material.GetFloat("_OutlineWidth"));
        Assert.Equal(new[] { "_OUTLINE_ON" }, material.shaderKeywords);
        outline.SetValue(material, 0, false);
        Assert.Empty(material.shaderKeywords);
    }
}
