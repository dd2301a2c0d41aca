namespace WindowsApp3.My
{
    /// <summary>
    /// Visual Basic's My.Forms: the default instance of each form, made on first use and made
    /// again once disposed.
    /// </summary>
    internal static class MyProject
    {
        internal static class Forms
        {
            private static FormPortes m_FormPortes;

            public static FormPortes FormPortes
            {
                get
                {
                    if (m_FormPortes == null || m_FormPortes.IsDisposed)
                    {
                        m_FormPortes = new FormPortes();
                    }
                    return m_FormPortes;
                }
            }
        }
    }
}

namespace WindowsApp3.My.Resources
{
    /// <summary>
    /// Visual Basic's My.Resources module; the project has no resources yet.
    /// </summary>
    internal static class Resources
    {
    }
}
