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
  /// Localized DescriptionAttribute class, that can lookup a resource name in the given resource type.
  /// </summary>
  [AttributeUsageAttribute(AttributeTargets.All)]
  public sealed class LocalizedDescriptionAttribute : DescriptionAttribute {
    bool replaced = false;
    System.Type classType;

    public override string Description {
      get {
        // The lookup is done once; after that the stored DescriptionValue is returned, so a later
        // change of culture has no effect.
        if (!replaced) {
          replaced = true;
          try {
            ResourceManager manager = (ResourceManager)classType.InvokeMember("ResourceManager",
                        BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { });
            if (manager != null) {
              CultureInfo ci = (CultureInfo)classType.InvokeMember("Culture",
                            BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[] { });
              ResourceSet set = manager.GetResourceSet(ci == null ? Thread.CurrentThread.CurrentCulture : ci,
                true, true);

              foreach (DictionaryEntry s in set) {
                if (s.Key.ToString() == base.Description) {
                  // Overwrites the resource key with the localized text. If no key matches or the
                  // lookup throws, the key itself stays as the description.
                  DescriptionValue = s.Value.ToString();
                  break;
                }
              }
            }

          } catch {
          }
        }
        return base.Description;
      }
    }

    public LocalizedDescriptionAttribute(System.Type classType, string description)
      : base(description) {
      this.classType = classType;
    }
  }
}
