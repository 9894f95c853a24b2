/*
 * Runs a test-only check that a cancellation registration's source has not been disposed, reaching
 * the source through private runtime members by reflection. The first call looks up the private
 * callback-info field, its CancellationTokenSource field and the source's non-public IsDisposed
 * property, and caches them in static fields; later calls read through the cache. Because the
 * method is Conditional, calls to it are dropped unless TESTING_ENABLED is defined where they are
 * compiled.
 */
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace MELMELIA.XJEase.Runtime
{
    internal static class CancellationTokenRegistrationExtensions
    {
        private static FieldInfo m_callbackInfoField;
        private static FieldInfo m_ctsField;
        private static PropertyInfo m_isDisposedProperty;

        [Conditional("TESTING_ENABLED")]
        public static void AssertSourceNotDisposed( this CancellationTokenRegistration registration )
        {
            // IsDisposed is cached last, so a non-null value means both fields are cached too; any
            // early return leaves it null and the lookup is retried on the next call.
            if (m_isDisposedProperty == null)
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var type = registration.GetType();
                m_callbackInfoField = type.GetField("m_callbackInfo", flags);
                if (m_callbackInfoField == null)
                {
                    return; // Probably framework change.
                }

                var cbi = m_callbackInfoField.GetValue(registration);
                if (cbi == null)
                {
                    return;
                }

                var cbiType = cbi.GetType();
                var ctsField = cbiType.GetField("CancellationTokenSource", flags);
                if (ctsField == null || ctsField.FieldType != typeof(CancellationTokenSource))
                {
                    return; // Probably framework change.
                }

                m_ctsField = ctsField;

                var isDisposedProperty = typeof(CancellationTokenSource).GetProperty("IsDisposed", flags);
                if (isDisposedProperty == null || isDisposedProperty.PropertyType != typeof(bool))
                {
                    return; // Probably framework change.
                }

                m_isDisposedProperty = isDisposedProperty;
            }

            // A null callback info or token source makes the check pass silently.
            var cancellationTokenSourceCallbackInfo = m_callbackInfoField.GetValue(registration);
            if (cancellationTokenSourceCallbackInfo == null)
            {
                return;
            }

            var tokenSource = m_ctsField.GetValue(cancellationTokenSourceCallbackInfo) as CancellationTokenSource;
            if (tokenSource == null)
            {
                return;
            }

            var isDisposed = (bool) m_isDisposedProperty.GetValue(tokenSource, null);

            Trace.Assert(!isDisposed, "CancellationTokenSource not disposed");
        }
    }
}
