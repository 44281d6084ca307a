#region using directives

using System;
using System.ComponentModel;
using System.Collections;

using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Resources;
#endregion

namespace Obveza.Utility.DotNet {
  /// <summary>
  /// Localized version of the DisplayNameAttribute class
  /// </summary>
  [AttributeUsageAttribute(AttributeTargets.All)]
  public sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute {
    private System.Type resourceType;
    public LocalizedDisplayNameAttribute(Type resourceType, string resourceName)
      : base(resourceName) {
      this.resourceType = resourceType;
    }


    /// <summary>
    /// Unlike the description attribute, this looks the name up again on every read, so it follows
    /// the current culture.
    /// </summary>
    public override string DisplayName {
      get {

        try {

          ResourceManager manager = (ResourceManager)resourceType.InvokeMember("ResourceManager",
                      BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { });

          if (manager != null) {
            CultureInfo ci = (CultureInfo)resourceType.InvokeMember("Culture",
                          BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { });
            ResourceSet set = manager.GetResourceSet(ci == null ? Thread.CurrentThread.CurrentCulture : ci,
              true, true);

            foreach (DictionaryEntry s in set) {
              if (s.Key.ToString() == base.DisplayName) {
                // The first entry whose key matches wins; with no match or on any error the
                // resource name is returned.
                return s.Value.ToString();
              }
            }
          }
        } catch {
        }
        return base.DisplayName;
      }
    }
  }
}
