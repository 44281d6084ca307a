#region using directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;

using System.Reflection;
using System.Resources;
using System.Threading;
#endregion

namespace Obveza.Utility.DotNet {
  /// <summary>
  /// Localized version of the CategoryAttribute class.
  /// </summary>
  [AttributeUsageAttribute(AttributeTargets.All)]
  public sealed class LocalizedCategoryAttribute : CategoryAttribute {
    private System.Type resourceType;
    /// <summary>
    /// Put in front of the localized text only; an unresolved name is returned without it.
    /// </summary>
    private string Prefix = "";
    public LocalizedCategoryAttribute(Type resourceType, string resourceName)
      : base(resourceName) {
      this.resourceType = resourceType;
    }
    public LocalizedCategoryAttribute(Type resourceType, string resourceName, string prefix)
      : this(resourceType, resourceName) {
      this.Prefix = prefix;
    }

    /// <summary>
    /// Scans the resource set of the type's culture, or of the thread culture if none is set, for a
    /// key equal to the category name. Any failure falls back to the unlocalized name.
    /// </summary>
    protected override string GetLocalizedString(string value) {

      try {
        // Reads the non-public static ResourceManager property that generated resource classes
        // provide.
        ResourceManager manager = (ResourceManager)resourceType.InvokeMember("ResourceManager",
                    BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { });

        if (manager != null) {
          CultureInfo ci = (CultureInfo)resourceType.InvokeMember("Culture",
                        BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { });
          // The first true creates the set if needed; the second tries parent cultures.
          ResourceSet set = manager.GetResourceSet(ci == null ? Thread.CurrentThread.CurrentCulture : ci,
            true, true);

          foreach (DictionaryEntry s in set) {
            if (s.Key.ToString() == value) {
              return Prefix + s.Value.ToString();
            }
          }
        }
      } catch {
      }

      return value;
    }
  }
}
