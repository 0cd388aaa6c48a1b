namespace System
{
    using System;
    using System.Reflection;
    using ZenviRex.LocalizationLibrary;
    using ZenviRex.LocalizationLibrary.Attributes;

    /// <summary>
    /// Defines extension methods for the Object type.
    /// </summary>
    public static class ObjectExtension
    {
        #region Methods (1)

        // Internal Methods (1) 

        /// <summary>
        /// Raise the <see cref="OnPropertyChangeMethodAttribute"/> marked method.
        /// </summary>
        /// <param name="source">The source object that should has the method marked with <see cref="OnPropertyChangeMethodAttribute"/>.</param>
        /// <param name="propertyName">The source's property name that should be passed to the method..</param>
        internal static void RaiseOnPropertyChangeMethod(this Object source, string propertyName)
        {
            // FlattenHierarchy has no effect on instance members. Private methods declared in base
            // classes are not returned.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public |
                                       BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

            MethodInfo[] methodInfos = source.GetType().GetMethods(flags);
            
            if (methodInfos != null)
            {
                foreach (var methodInfo in methodInfos)
                {
                    var attributes = methodInfo.GetCustomAttributes(typeof(OnPropertyChangeMethodAttribute), true);

                    // Only the first method found with exactly one marker is invoked, because of
                    // the break below. The order GetMethods returns is not guaranteed.
                    if (attributes != null && attributes.Length == 1)
                    {
                        OnPropertyChangeMethodAttribute attribute = (OnPropertyChangeMethodAttribute)attributes[0];

                        var parametersInfos = methodInfo.GetParameters();

                        if (parametersInfos != null)
                        {
                            object[] parameters = new object[parametersInfos.Length];
                            bool isDefaultStringFound = false;

                            int index = 0;
                            foreach (var parameterInfo in parametersInfos)
                            {
                                // string type parameters is assume to be the property parameter if it has no attribute.
                                if (parameterInfo.Name.Equals(attribute.ParameterName) || (!isDefaultStringFound && string.IsNullOrEmpty(attribute.ParameterName) && parameterInfo.ParameterType.IsAssignableFrom(typeof(string))))
                                {
                                    parameters[index] = propertyName;
                                    isDefaultStringFound = true;
                                }
                                else
                                {
                                    // A parameter with no default gets null, which Invoke passes
                                    // as the type's default value.
                                    parameters[index] = parameterInfo.HasDefaultValue ? parameterInfo.DefaultValue : null;
                                }

                                index++;
                            }

                            // Exceptions thrown by the target come back wrapped in a
                            // TargetInvocationException.
                            methodInfo.Invoke(source, parameters);
                        }

                        break;
                    }
                }
            }
        }

        #endregion Methods
    }
}
