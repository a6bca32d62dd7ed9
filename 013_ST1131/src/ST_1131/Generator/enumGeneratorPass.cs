/*
 * Names the four generator passes: parse, verify, generate prototypes and generate code.
 */
namespace ST_1131.Generator
{

  public enum enumGeneratorPass { Parse, Verify, GeneratePrototypes, GenerateCode };

  
}
