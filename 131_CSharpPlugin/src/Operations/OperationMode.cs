using CSharpPlugin;

namespace CSharpPlugin.Operations
{
    
}
