/*
 * Reads the trainings master XML, validates it against an embedded schema and builds one
 * FlightEventTraining per Training element. These are merged into AppData.TrainingList, keyed by
 * the flight program file name. An unknown training is added, and an existing one is updated in
 * place.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using dorronor.AirshowPilotDataLib;
using static dorronor.Aerobatics.AeroFigures;
using sz.Utils;

namespace dorronor.AirshowPilot
{
    internal class ProgUpdaterTrainings : ProgUpdaterBase
    {
        public void UpdateTrainings ()
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            XmlSchema schema = XmlUtils.GetXmlSchema(this.GetType(), this.XmlSchemaName, this.myValidationEventHandler);
            schemaSet.Add(schema);

            XDocument doc = XDocument.Load(FileMgr.TrainingsMasterFile);
            // Schema errors are passed to myValidationEventHandler instead of being thrown here.
            doc.Validate(schemaSet, this.myValidationEventHandler);

            // Names and descriptions are keyed by their language attribute, so a repeated language
            // inside one Training makes ToDictionary throw. A missing or unknown category makes
            // Enum.Parse throw.
            var allTrains
                = from trains in doc.Elements().Elements("Training")
                  let train
                        = new
                          {
                              xNames = trains.Elements("TrainName").ToDictionary(nn => (string)nn.Attribute("language"), nn => (string)nn),
                              xDescriptions = trains.Elements("Description").ToDictionary(dd => (string)dd.Attribute("language"), dd => (string)dd),
                              xFigureCategory = (string)trains.Element("FlightProgram").Attribute("category"),
                              xFlightProgram = (string)trains.Element("FlightProgram"),
                              xDemo = (string)trains.Element("DemoFlight"),
                          }
                  select
                      new FlightEventTraining(
                          train.xNames,
                          train.xDescriptions,
                          new FlightProgramInfoTraining((Category)Enum.Parse(typeof(Category), train.xFigureCategory), train.xFlightProgram),
                          train.xDemo
                     );

            // ToArray parses every element before the list is touched, so a parse error leaves
            // TrainingList unchanged.
            foreach (FlightEventTraining newTrain in allTrains.ToArray())
            {
                // If the file holds two trainings with the same program file name, the first is
                // added and the second then updates it.
                FlightEventTraining currentTrain
                    = AppData.TrainingList
                        .FirstOrDefault(t => t.FlightProgram.FlightProgFilename == newTrain.FlightProgram.FlightProgFilename);

                if (currentTrain == null)
                {
                    AppData.TrainingList.Add(newTrain);
                }
                else
                {
                    currentTrain.UpdateValuesFrom(newTrain);
                }
            }
        }

        protected override string XmlSchemaName
        {
            get { return "ProgUpdate.Trainings.xsd"; }
        }
    }
}
