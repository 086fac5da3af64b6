/*
 * Pairs a reflected method with the injectable info for what it needs, and exposes both read-only.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Zenject
{
    public class PostInjectableInfo
    {
        readonly MethodInfo _methodInfo;
        /// <summary>
        /// The list passed in is stored as given, and the property below hands that same list out
        /// as an enumerable.
        /// </summary>
        readonly List<InjectableInfo> _injectableInfo;

        public PostInjectableInfo(MethodInfo methodInfo, List<InjectableInfo> injectableInfo)
        {
            _methodInfo = methodInfo;
            _injectableInfo = injectableInfo;
        }

        public MethodInfo MethodInfo
        {
            get
            {
                return _methodInfo;
            }
        }

        public IEnumerable<InjectableInfo> InjectableInfo
        {
            get
            {
                return _injectableInfo;
            }
        }
    }
}
