/*
 * Keeps one shared WCF client for the user service. It builds a new one only when there is none,
 * when the requested address differs from the current endpoint's absolute URI, or when the client
 * is not in the Opened state. New clients use plain HTTP with no security, ten-minute timeouts,
 * streamed UTF-8 text messages and size limits raised to int.MaxValue. Nothing is locked, so two
 * callers at once may each build a client.
 */
using System;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;

namespace elreTra
{
    class Connect
    {
        private static AppUserService.FreeUserSerClient _appUserSerClient = null;

        internal static AppUserService.FreeUserSerClient GetClientSer(string address)
        {
            if ( _appUserSerClient == null || 
                _appUserSerClient.Endpoint.Address.Uri.AbsoluteUri != address ||
                _appUserSerClient.State != CommunicationState.Opened )
            {
                var binding = new BasicHttpBinding(BasicHttpSecurityMode.None)
                {
                    ReceiveTimeout = new TimeSpan(0, 10, 0),
                    SendTimeout = new TimeSpan(0, 10, 0)
                };
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.MaxBufferSize = int.MaxValue;
                binding.MaxBufferPoolSize = int.MaxValue;
                binding.OpenTimeout = new TimeSpan(0, 10, 0);
                binding.CloseTimeout = new TimeSpan(0, 10, 0);
                binding.TransferMode = TransferMode.Streamed;
                binding.MessageEncoding = WSMessageEncoding.Text;
                binding.TextEncoding = Encoding.UTF8;
                binding.ReaderQuotas = new XmlDictionaryReaderQuotas()
                {
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxStringContentLength = int.MaxValue
                };

                EndpointAddress endpoint = new EndpointAddress( address );
                _appUserSerClient = new AppUserService.FreeUserSerClient(binding, endpoint);
                // Binding quotas do not cover how many objects the serializer reads, so each
                // operation's MaxItemsInObjectGraph is raised separately.
                foreach (OperationDescription op in _appUserSerClient.Endpoint.Contract.Operations)
                {
                    DataContractSerializerOperationBehavior dataContractBehavior =
                    op.Behaviors.Find<DataContractSerializerOperationBehavior>();
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
                    }
                }
            }
            return _appUserSerClient;
        }

    }
}
