/*
 * Collects IStreamWritable objects and writes them, in the order they were added, to one stream.
 */
namespace ResourceWriting {
    using System.Runtime.CompilerServices;
    using StreamWriting;
    using System.IO;
    using System.Collections;

    internal class ResourceWriterList {
        private System.Collections.ArrayList writers;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResourceWriterList() {
            this.writers = new System.Collections.ArrayList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void WriteAll(Stream stream) {
            // Items come from an untyped list and are cast here, which relies on Add accepting
            // only IStreamWritable.
            foreach (IStreamWritable writer in this.writers) {
                writer.WriteTo(stream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Add(IStreamWritable writer) {
            this.writers.Add(writer);
        }

    }
}
