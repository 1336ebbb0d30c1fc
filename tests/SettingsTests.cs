/*
 * Checks that the one shared settings object drives the FusionSetting getters. Level of detail
 * maps to mesh-quality bands, unit names map to conversion factors, and the normals flag is read
 * straight through. Each test saves and restores the value it changes because the instance is
 * shared. The assembly attribute turns off parallel runs so tests do not see each other's changes.
 */
using ProductSettings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SettingsTests
{
    [Theory]
    [InlineData(3, 0)]
    [InlineData(6, 1)]
    [InlineData(11, 2)]
    [InlineData(12, 3)]
    [InlineData(15, 4)]
    [InlineData(0, 2)]
    public void MeshQualityFollowsLevelOfDetail(int lod, int quality)
    {
        CommonSettings settings = CommonSettings.getSettings;
        int saved = settings.LevelOfDetail;
        try
        {
            settings.LevelOfDetail = lod;
            Assert.Equal(quality, FusionSetting.getMeshQuality());
        }
        finally { settings.LevelOfDetail = saved; }
    }

    /// <summary>
    /// An unknown unit name, as FURLONGS here, gives a factor of 1.
    /// </summary>
    [Theory]
    [InlineData("INCHES", 0.393701)]
    [InlineData("METERS", 0.01)]
    [InlineData("DECIMETERS", 0.1)]
    [InlineData("MILIMITERS", 10d)]
    [InlineData("MICROMETERS", 10000d)]
    [InlineData("NANOMETERS", 10000000d)]
    [InlineData("THOUSEC", 393.70079)]
    [InlineData("FURLONGS", 1d)]
    public void UnitFactorComesFromTheNamedUnit(string unit, double factor)
    {
        CommonSettings settings = CommonSettings.getSettings;
        string saved = settings.Unit;
        try
        {
            settings.Unit = unit;
            Assert.Equal(factor, FusionSetting.getUnit());
        }
        finally { settings.Unit = saved; }
    }

    [Fact]
    public void SettingsAreOneObjectThatTheGettersRead()
    {
        CommonSettings settings = CommonSettings.getSettings;
        Assert.Same(settings, CommonSettings.getSettings);
        bool saved = settings.Normals;
        try
        {
            settings.Normals = !saved;
            Assert.Equal(!saved, FusionSetting.getNormalValue());
        }
        finally { settings.Normals = saved; }
    }
}
