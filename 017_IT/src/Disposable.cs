using System;
using System.Runtime.InteropServices;

namespace IT
{
    /// <summary>
    /// Базовый класс для для объекта, который может быть детерминированно утилизирован пользователем. 
    /// Переопределите метод Dispose() и поставьте атрибут [ClassInterface(ClassInterfaceType.None)], 
    /// чтобы не укомплектовать интерфейс IDisposable в класс, производный от Disposable.
    /// </summary>
    [System.Serializable]
    [ComVisible(true)]
    internal abstract class Disposable : System.IDisposable
    {
        /// <summary>
        /// объект освобожден.
        /// </summary>
        protected bool IsDisposed { get; private set; }

        public Disposable()
        {
            // The constructor logs through ToString() on a not yet constructed derived object;
            // overrides of ToString must not rely on derived fields.
            LocalLogger.Debug("{0}.ctor()", this);
        }

        /// <summary>
        /// Утилизируйте методологию, свойства и события объекта.
        /// </summary>
        /// <param name="disposing">
        /// Истина если освободил его.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Освобождает ресурсы обоих - управляемый объект памяти garbage collector и
        /// неуправляемые ресурсы.
        /// </summary>
        public void Dispose()
        {
            // разрешают этот объект быть удаленными, если Dispose() вызывают несколько раз.
            IsDisposed = true;

            // IsDisposed is set before the override runs, so VerifyDisposed already throws inside
            // Dispose(bool), and a second Dispose call still runs Dispose(bool) again.
            try
            {
                // An exception from the override is logged and swallowed, so Dispose() never
                // throws and SuppressFinalize below always runs.
                Dispose(true);
            }
            catch (Exception ex)
            {
                LocalLogger.Error(ex, "{0}.Dispose()", this);
            }

            LocalLogger.Debug("{0}.Dispose()", this);

            // Это объект уже был удален
            // Это устраняет объект из очереди
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Удостоверьтесь, что объект не удален, если он является, затем бросьте исключение ObjectDisposedException.
        /// </summary>
        [Obsolete("Следует использовать метод VerifyDisposed() после 2014.7.22")]
        protected void CheckForDisposed()
        {
            VerifyDisposed();
        }

        /// <summary>
        /// Удостоверьтесь, что объект не удален, если он является, затем бросьте исключение ObjectDisposedException.
        /// </summary>
        protected void VerifyDisposed()
        {
            if (IsDisposed)
            {
                // The message is this object's ToString(), so derived classes control the name
                // reported.
                throw new ObjectDisposedException(ToString());
            }
        }
    }
}
