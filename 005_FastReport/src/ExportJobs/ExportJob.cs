/*
 * Holds the data for one export job: name, target path, position, and lists of output streams and
 * file names. Completed starts unsignaled, so waiting threads block until it is set; Count is a
 * plain stored value, not computed from the lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
namespace ExportJobs
{internal class ExportJob
{private string name;
private string path;
private List<Stream> streams;
private List<string> fileNames;
private ManualResetEvent completed;
private int count;
private float left;
private float top;
public ExportJob()
{streams = new List<Stream>();
fileNames = new List<string>();
completed = new ManualResetEvent(false);
}

public float Left
{get
{
return left;
}
set
{left = value;
}
}

public float Top
{get
{
return top;
}
set
{top = value;
}
}

public string Name
{get
{
return name;
}
set
{name = value;
}
}

public string Path
{get
{
return path;
}
set
{path = value;
}
}

public List<Stream> Streams
{get
{
return streams;
}
}

public List<string> FileNames
{get
{
return fileNames;
}
}

public ManualResetEvent Completed
{get
{
return completed;
}
}

public int Count
{get
{
return count;
}
set
{count = value;
}
}
}
}
