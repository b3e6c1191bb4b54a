/// <summary>
/// One value per mixer group under "Master", in the mixer's order; AudioSystem keeps one AudioSource
/// for each.
/// </summary>
public enum AudioMixerGroup
{
    Master,
    MenuMusic,
    IngameMusic,
    SFX
}
