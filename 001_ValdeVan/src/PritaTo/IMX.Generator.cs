// Stand-in: the IMX circuit generator. The program hands it its ten mapping tables and asks it for the
// circuits of a configured part (ident codes); the real generator gets the part's IMX model from the
// maker's online service and builds circuit documents from it. Neither the generator nor the service is
// part of this code, so every request ends with UnexpectedError, which the program reports as "no
// connection" and then draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace PritaTo
{
    public partial class IMX
    {
        /// <summary>Outcome of a circuit generation.</summary>
        public enum GenerationError { NoError, NoImxPartNumber, ServerProhibitsImx, UnexpectedException, UnexpectedError }

        /// <summary>
        /// Result of a circuit generation: the error code, its message and, on success, one entry per
        /// circuit (domain, main function, build, variant, circuit document).
        /// </summary>
        public class CircuitGenerationResult
        {
            public GenerationError Error;
            public string ErrorMessage;
            public List<Tuple<string, string, int, int, XDocument>> Circuits;
        }

        /// <summary>A generator over the program's mapping tables (circuit types, class/material/object to
        /// symbol, symbol connectors, docking, IMX parts, symbol groups, settings, part number mapping).</summary>
        public static IMX FromMappingTables(Stream circuitTypes, Stream classToSymbol, Stream materialToSymbol, Stream objectToMain,
            Stream symbolToConnector, Stream docking, Stream imxParts, Stream symbolGroups, Stream settings, Stream partNumberMapping)
        {
            return new IMX();
        }

        public Task<CircuitGenerationResult> CreateCircuitAsync(string identCode1, string identCode2, string domains,
            CancellationToken cancellationToken, Dictionary<string, string> options)
        {
            return Task.FromResult(new CircuitGenerationResult { Error = GenerationError.UnexpectedError, ErrorMessage = "IMX circuit generation is not available" });
        }
    }
}
