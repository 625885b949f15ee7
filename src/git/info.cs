// GENERATED CODE: See Project Properties, Build Events.

/// <summary>
/// Class holding build-time information from GIT.
/// </summary>
namespace git {
  public class info {
    public const string Describe = "1.0.4";
    public const string Tag = "1.0.4";
    /// <summary>
    /// An empty Count makes the about box show the tag without a count.
    /// </summary>
    public const string Count = "";

    public class hash {
      public const string Full = "7fccb0c922064fba3c3dab35b72aca50f6d1566c";
      public const string Abbreviated = "7fccb0c";
    }
  }
}
