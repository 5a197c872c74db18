-- TellMeMore database for MariaDB (site run with DatabaseType=MySql through MySql.Data 6.9.12).
-- Load into an existing empty database:  mysql tellmemore < schema.sql   (database/create-db.sh does it all).
--
-- Every table and column here is one that the SQL of the data-access classes reads or writes
-- (Selvivik.TellMeMore.DataAccess: its Da* classes, DaResource, DaProcess, the updater), in its plainest form:
--  * ids (SelvivikId is a string, written with DbType.String, read with .ToString()) are VARCHAR, never CHAR(36):
--    MySql.Data would hand a CHAR(36) column back as a Guid, and many ids are not Guids ('00007', 'fr-CA', 'Pupil').
--  * flags are written as 0/1 (DaTool.TrueOrFalse) and read back by comparing the text with "1", so they are INT:
--    a TINYINT(1) column would come back from MySql.Data as a Boolean ("True") and read as false.
--    Flags that some INSERT leaves out but a WHERE tests with "= 0" default to 0.
--  * durations are seconds (BIGINT), xml_container holds the binary-serialized data (LONGBLOB).
--  * positional INSERTs (VALUES without a column list) fix the column order of the tables they fill.
-- Needs lower_case_table_names=1 on the server: the SQL writes some table aliases in another case than where it
-- declares them (e.g. "t_products P ... p.product_code"), which MariaDB only accepts then (create-db.sh sets it).
-- Course content (t_course_items, t_sequences, t_cells, t_ref_activities, levels, products ...) is not in this file.

SET NAMES utf8mb4;
ALTER DATABASE CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

CREATE TABLE _version (
  version VARCHAR(128)
);

CREATE TABLE j_activities_of_sequence (
  ref_activityID VARCHAR(64),
  activity_of_sequenceID VARCHAR(64),
  row_order INT,
  itemID VARCHAR(64)
);

CREATE TABLE j_activity_type_objectives (
  activity_typeID VARCHAR(64),
  indexed_objectiveID VARCHAR(64)
);

CREATE TABLE j_cell_activities (
  cellID VARCHAR(64),
  ref_activityID VARCHAR(64),
  activity_name_localized_stringID VARCHAR(64),
  activity_index INT,
  activity_items_count INT
);

CREATE TABLE j_cell_activity_behaviours (
  activity_behaviourID VARCHAR(64),
  cellID VARCHAR(64),
  behaviour_value INT
);

CREATE TABLE j_cell_subactivities (
  cellID VARCHAR(64),
  activityID VARCHAR(64),
  ref_subactivityID VARCHAR(64)
);

CREATE TABLE j_classrooms_hr_managers (
  classroomID VARCHAR(64),
  user_actorID VARCHAR(64)
);

CREATE TABLE j_clients_administrative_groups_users (
  user_actor_objectID VARCHAR(64),
  client_administrative_groupID VARCHAR(64),
  actorID VARCHAR(64)
);

CREATE TABLE j_connection_session_pupils (
  connection_sessionID VARCHAR(64),
  learning_projectID VARCHAR(64)
);

CREATE TABLE j_disciplines_languages (
  disciplineID VARCHAR(64) NOT NULL,
  languageID VARCHAR(64) NOT NULL,
  PRIMARY KEY (disciplineID, languageID)
);

CREATE TABLE j_export_process_items (
  export_processID VARCHAR(64) NOT NULL,
  export_process_itemID VARCHAR(64) NOT NULL,
  export_process_item_stateID VARCHAR(64),
  current_step INT,
  max_step INT,
  file_name VARCHAR(255),
  file_size INT,
  PRIMARY KEY (export_processID, export_process_itemID)
);

CREATE TABLE j_learning_levels_lists (
  learning_level_listID VARCHAR(64) NOT NULL,
  learning_levelID VARCHAR(64),
  level_listID VARCHAR(64),
  row_order INT,
  localized_stringID VARCHAR(64),
  PRIMARY KEY (learning_level_listID)
);

CREATE TABLE j_learning_paths_learning_projects (
  sequence_collectionID VARCHAR(64),
  learning_project_pupilID VARCHAR(64)
);

CREATE TABLE j_learning_projects_pupils (
  learning_project_pupilID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  date_start_formation DATETIME,
  date_end_formation DATETIME,
  date_next_reminder DATETIME,
  registration_date DATETIME,
  active INT DEFAULT 0,
  disciplineID VARCHAR(64),
  PRIMARY KEY (learning_project_pupilID)
);

CREATE TABLE j_learning_projects_pupils_levels (
  learning_project_pupilID VARCHAR(64),
  learning_levelID VARCHAR(64),
  current_level INT DEFAULT 0,
  last_sequenceID VARCHAR(64),
  last_cellID VARCHAR(64),
  row_order INT,
  last_activity_index INT
);

CREATE TABLE j_parameters_objects (
  parameterID VARCHAR(64) NOT NULL,
  objectID VARCHAR(64) NOT NULL,
  PRIMARY KEY (parameterID, objectID)
);

CREATE TABLE j_pedagogic_groups_services_providers (
  pedagogic_groupID VARCHAR(64),
  user_actorID VARCHAR(64)
);

CREATE TABLE j_products_activation (
  product_activationID VARCHAR(64) NOT NULL,
  productID VARCHAR(64),
  activation_keys TEXT,
  license_numbers TEXT,
  creation_date DATETIME,
  PRIMARY KEY (product_activationID)
);

CREATE TABLE j_products_parameters (
  productID VARCHAR(64) NOT NULL,
  product_parameter_typeID VARCHAR(64) NOT NULL,
  parameter_value INT,
  PRIMARY KEY (productID, product_parameter_typeID)
);

CREATE TABLE j_products_parameters_localized (
  productID VARCHAR(64),
  product_parameter_typeID VARCHAR(64),
  disciplineID VARCHAR(64),
  parameter_value INT
);

CREATE TABLE j_pupils_tutors_projects (
  learning_teaching_projectID BIGINT NOT NULL AUTO_INCREMENT,
  learning_project_pupilID VARCHAR(64),
  teaching_project_tutorID VARCHAR(64),
  group_objectID VARCHAR(64),
  PRIMARY KEY (learning_teaching_projectID)
);

CREATE TABLE j_sequence_collections_levels (
  sequence_collectionID VARCHAR(64) NOT NULL,
  learning_levelID VARCHAR(64) NOT NULL,
  PRIMARY KEY (sequence_collectionID, learning_levelID)
);

CREATE TABLE j_sequence_objectives (
  sequenceID VARCHAR(64),
  indexed_objectiveID VARCHAR(64),
  objective_value_localized_stringID VARCHAR(64)
);

CREATE TABLE j_support_technicians_clients (
  user_actorID VARCHAR(64),
  clientID VARCHAR(64)
);

CREATE TABLE j_teaching_projects_tutors (
  teaching_project_tutorID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  disciplineID VARCHAR(64),
  PRIMARY KEY (teaching_project_tutorID)
);

CREATE TABLE j_tracking_activities_items (
  tracking_activity_itemID VARCHAR(64) NOT NULL,
  trackingID VARCHAR(64),
  ref_activityID VARCHAR(64),
  subactivity_key VARCHAR(64),
  PRIMARY KEY (tracking_activity_itemID)
);

CREATE TABLE j_tracking_cells (
  trackingID VARCHAR(64),
  learning_pathID VARCHAR(64),
  sequenceID VARCHAR(64),
  cellID VARCHAR(64)
);

CREATE TABLE j_tracking_notion_navigation_modes (
  tracking_notionID VARCHAR(64),
  navigation_modeID VARCHAR(64)
);

CREATE TABLE j_users_actors (
  user_actorID VARCHAR(64) NOT NULL,
  userID VARCHAR(64),
  actorID VARCHAR(64),
  active_user INT DEFAULT 0,
  PRIMARY KEY (user_actorID)
);

CREATE TABLE j_users_actors_objects (
  user_actor_objectID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  objectID VARCHAR(64),
  default_object INT DEFAULT 0,
  PRIMARY KEY (user_actor_objectID)
);

CREATE TABLE j_workshop_item_links (
  learning_levelID VARCHAR(64),
  objectID VARCHAR(64),
  workshop_itemID VARCHAR(64)
);

-- the glossary words of a free-mode topic (DaFreeModeBase: a word at one learning level, its lexical family and the
-- letter it is filed under in the glossary)
CREATE TABLE j_workshop_item_words (
  learning_levelID VARCHAR(64),
  workshop_itemID VARCHAR(64),
  wordID VARCHAR(64),
  lexical_familyID VARCHAR(64),
  letter VARCHAR(8)
);

CREATE TABLE p_activity_behaviours (
  activity_behaviour_type VARCHAR(64),
  activity_behaviourID VARCHAR(64) NOT NULL,
  PRIMARY KEY (activity_behaviourID)
);

CREATE TABLE p_actors (
  actorID VARCHAR(64) NOT NULL,
  active INT DEFAULT 0,
  PRIMARY KEY (actorID)
);

CREATE TABLE p_disciplines (
  disciplineID VARCHAR(64) NOT NULL,
  resourceID VARCHAR(128),
  discipline_enabled INT DEFAULT 0,
  description_resourceID VARCHAR(128),
  PRIMARY KEY (disciplineID)
);

CREATE TABLE p_indexed_objectives (
  indexed_objectiveID VARCHAR(64) NOT NULL,
  objective_typeID VARCHAR(64),
  PRIMARY KEY (indexed_objectiveID)
);

CREATE TABLE p_instant_messaging_applications (
  instant_messaging_applicationID VARCHAR(64) NOT NULL,
  resourceID VARCHAR(128),
  row_order INT,
  PRIMARY KEY (instant_messaging_applicationID)
);

CREATE TABLE p_languages (
  languageID VARCHAR(64) NOT NULL,
  name VARCHAR(255),
  resourceID VARCHAR(128),
  enable INT DEFAULT 0,
  PRIMARY KEY (languageID)
);

CREATE TABLE p_languages_alternatives (
  languageID VARCHAR(64) NOT NULL,
  alternative_languageId VARCHAR(64) NOT NULL,
  language_order INT,
  PRIMARY KEY (languageID, alternative_languageId)
);

CREATE TABLE p_learning_levels (
  learning_levelID VARCHAR(64) NOT NULL,
  localized_stringID VARCHAR(64),
  description_localized_stringID VARCHAR(64),
  PRIMARY KEY (learning_levelID)
);

CREATE TABLE p_levels_lists (
  level_listID VARCHAR(64) NOT NULL,
  default_list INT DEFAULT 0,
  localized_stringID VARCHAR(64),
  PRIMARY KEY (level_listID)
);

CREATE TABLE p_localized_strings (
  localized_stringID VARCHAR(64) NOT NULL,
  localized_order INT,
  languageID VARCHAR(64) NOT NULL,
  string_value TEXT,
  PRIMARY KEY (localized_stringID, languageID)
);

CREATE TABLE p_objective_types (
  objective_typeID VARCHAR(64) NOT NULL,
  resourceID VARCHAR(128),
  PRIMARY KEY (objective_typeID)
);

CREATE TABLE p_parameters (
  parameter_zoneID VARCHAR(64),
  parameterID VARCHAR(64) NOT NULL,
  PRIMARY KEY (parameterID)
);

CREATE TABLE p_time_zones (
  time_zoneID VARCHAR(64) NOT NULL,
  resourceID VARCHAR(128),
  time_zone BIGINT,
  row_order INT,
  PRIMARY KEY (time_zoneID)
);

CREATE TABLE t_cells (
  cellID VARCHAR(64) NOT NULL,
  activity_typeID VARCHAR(64),
  duration BIGINT,
  is_support INT DEFAULT 0,
  PRIMARY KEY (cellID)
);

CREATE TABLE t_classrooms (
  classroomID VARCHAR(64) NOT NULL,
  hostID VARCHAR(64),
  teaching_project_tutorID VARCHAR(64),
  objective_gridID VARCHAR(64),
  template_libraryID VARCHAR(64),
  working_reminder_delay BIGINT,
  disciplineID VARCHAR(64),
  name VARCHAR(255),
  description TEXT,
  active INT DEFAULT 0,
  PRIMARY KEY (classroomID)
);

CREATE TABLE t_clients (
  clientID VARCHAR(64) NOT NULL,
  hostID VARCHAR(64),
  active_client INT DEFAULT 0,
  name VARCHAR(255),
  description TEXT,
  themeID VARCHAR(64),
  additional_client_information TEXT,
  logoID VARCHAR(64),
  default_client INT DEFAULT 0,
  PRIMARY KEY (clientID)
);

CREATE TABLE t_clients_administrative_groups (
  client_administrative_groupID VARCHAR(64) NOT NULL,
  clientID VARCHAR(64),
  name VARCHAR(255),
  description TEXT,
  themeID VARCHAR(64),
  logoID VARCHAR(64),
  active INT DEFAULT 0,
  default_administrative_group INT DEFAULT 0,
  PRIMARY KEY (client_administrative_groupID)
);

CREATE TABLE t_connection_sessions (
  connection_sessionID VARCHAR(64) NOT NULL,
  userID VARCHAR(64),
  weekID VARCHAR(64),
  heartbeat_start DATETIME,
  heartbeat_end DATETIME,
  duration BIGINT,
  current_start DATETIME,
  current_duration BIGINT,
  PRIMARY KEY (connection_sessionID)
);

CREATE TABLE t_course_items (
  course_itemID VARCHAR(64) NOT NULL,
  parent_course_itemID VARCHAR(64),
  course_item_typeID INT,
  is_localized INT DEFAULT 0,
  itemID VARCHAR(64),
  left_side BIGINT,
  right_side BIGINT,
  title_localized_stringID VARCHAR(64),
  tag INT,
  resourceID VARCHAR(128),
  PRIMARY KEY (course_itemID)
);

CREATE TABLE t_export_processes (
  export_processID VARCHAR(64) NOT NULL,
  export_process_stateID VARCHAR(64),
  creation_date DATETIME,
  end_date DATETIME,
  PRIMARY KEY (export_processID)
);

CREATE TABLE t_groups_technical_support_details (
  group_technical_support_detailID VARCHAR(64) NOT NULL,
  group_objectID VARCHAR(64),
  disponibility_hours VARCHAR(255),
  phone_number VARCHAR(255),
  instant_messaging_applicationID VARCHAR(64),
  instant_messagingID VARCHAR(255),
  PRIMARY KEY (group_technical_support_detailID)
);

CREATE TABLE t_hosts (
  hostID VARCHAR(64) NOT NULL,
  active INT DEFAULT 0,
  default_themeID VARCHAR(64),
  market_typeID VARCHAR(64),
  default_languageID VARCHAR(64),
  logoID VARCHAR(64),
  reco_typeID VARCHAR(64),
  description TEXT,
  establishment_autorecord_code VARCHAR(255),
  exportation_date DATETIME,
  name VARCHAR(255),
  PRIMARY KEY (hostID)
);

CREATE TABLE t_hosts_service_tracking_parameters (
  parameterID VARCHAR(64) NOT NULL,
  hostID VARCHAR(64),
  detailed_tracking_retention_duration DOUBLE,
  synthetic_tracking_retention_duration DOUBLE,
  inactived_delay_tracking DOUBLE,
  PRIMARY KEY (parameterID)
);

CREATE TABLE t_hosts_solutions_services (
  host_solution_serviceID VARCHAR(64) NOT NULL,
  hostID VARCHAR(64),
  PRIMARY KEY (host_solution_serviceID)
);

CREATE TABLE t_learning_projects_pupils_interruptions (
  learning_project_pupil_interruptionID VARCHAR(64) NOT NULL,
  creation_date DATETIME,
  learning_project_pupilID VARCHAR(64),
  date_start_interruption DATETIME,
  date_end_interruption DATETIME,
  interruption_time BIGINT,
  interruption_status INT,
  PRIMARY KEY (learning_project_pupil_interruptionID)
);

CREATE TABLE t_logos (
  logoID VARCHAR(64) NOT NULL,
  image_name VARCHAR(255),
  clientID VARCHAR(64),
  PRIMARY KEY (logoID)
);

CREATE TABLE t_offers (
  default_offer INT DEFAULT 0,
  host_solution_serviceID VARCHAR(64),
  hostID VARCHAR(64),
  offerID VARCHAR(64) NOT NULL,
  PRIMARY KEY (offerID)
);

CREATE TABLE t_parameters_elearningprojectmanagers (
  parameterID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  hostID VARCHAR(64),
  report_periodicity INT,
  last_report_date DATETIME,
  next_report_date DATETIME,
  email_address_copy TEXT,
  PRIMARY KEY (parameterID)
);

CREATE TABLE t_parameters_hr_managers (
  parameterID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  pupils_substituted_total_count INT,
  pupils_to_substitute_total_count INT,
  PRIMARY KEY (parameterID)
);

CREATE TABLE t_parameters_pupils (
  parameterID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  pupil_creation_modeID VARCHAR(64),
  education_level VARCHAR(255),
  pupil_locationID VARCHAR(64),
  reco_mode INT,
  PRIMARY KEY (parameterID)
);

CREATE TABLE t_parameters_support_technicians (
  parameterID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  PRIMARY KEY (parameterID)
);

CREATE TABLE t_parameters_tutors (
  parameterID VARCHAR(64) NOT NULL,
  user_actorID VARCHAR(64),
  enable_all_pupil_account INT DEFAULT 0,
  enable_burn_licences INT DEFAULT 0,
  description TEXT,
  enable_additional_tasks INT DEFAULT 0,
  enable_content_and_printing INT DEFAULT 0,
  enable_pupil_tracking INT DEFAULT 0,
  enable_service_tracking INT DEFAULT 0,
  enable_system_event INT DEFAULT 0,
  enable_legal_infos INT DEFAULT 0,
  enable_help_tools INT DEFAULT 0,
  tutor_creation_simple_listID VARCHAR(64),
  PRIMARY KEY (parameterID)
);

CREATE TABLE t_pedagogic_groups (
  pedagogic_groupID VARCHAR(64) NOT NULL,
  hostID VARCHAR(64),
  name VARCHAR(255),
  description TEXT,
  comment TEXT,
  test_number BIGINT,
  disciplineID VARCHAR(64),
  active INT DEFAULT 0,
  default_pedagogic_group INT DEFAULT 0,
  PRIMARY KEY (pedagogic_groupID)
);

CREATE TABLE t_products (
  productID VARCHAR(64) NOT NULL,
  product_code VARCHAR(64),
  course_name VARCHAR(64),
  level_listID VARCHAR(64),
  default_product INT DEFAULT 0,
  activation_url VARCHAR(255),
  content_version INT,
  online_faqs_url VARCHAR(255),
  internet_site_url VARCHAR(255),
  update_url VARCHAR(255),
  PRIMARY KEY (productID)
);

CREATE TABLE t_pupil_options (
  user_actorID VARCHAR(64) NOT NULL,
  chronometer_duration INT,
  play_background_sounds INT DEFAULT 0,
  speech_recognition_threshold INT,
  user_chronometer INT DEFAULT 0,
  written_expression_tolerance INT,
  discovery_mode INT DEFAULT 0,
  PRIMARY KEY (user_actorID)
);

CREATE TABLE t_pupils_groups_parameters (
  pupil_group_parameterID VARCHAR(64) NOT NULL,
  objectID VARCHAR(64),
  objective_gridID VARCHAR(64),
  template_libraryID VARCHAR(64),
  reco_mode INT,
  working_reminder_delay BIGINT,
  PRIMARY KEY (pupil_group_parameterID)
);

CREATE TABLE t_pupils_tests (
  pupil_testID VARCHAR(64) NOT NULL,
  learning_project_pupilID VARCHAR(64),
  creation_date DATETIME,
  pupil_test_typeID VARCHAR(64),
  score DOUBLE,
  max_score DOUBLE,
  PRIMARY KEY (pupil_testID)
);

CREATE TABLE t_ref_activities (
  ref_activityID VARCHAR(64) NOT NULL,
  activity_typeID VARCHAR(64),
  activity_items_count INT,
  PRIMARY KEY (ref_activityID)
);

CREATE TABLE t_sequence_collections (
  sequence_collectionID VARCHAR(64) NOT NULL,
  author VARCHAR(255),
  description_localized_stringID VARCHAR(64),
  disciplineID VARCHAR(64),
  european_levelID VARCHAR(64),
  creation_date DATETIME,
  PRIMARY KEY (sequence_collectionID)
);

CREATE TABLE t_sequences (
  sequenceID VARCHAR(64) NOT NULL,
  author VARCHAR(255),
  creation_date DATETIME,
  european_levelID VARCHAR(64),
  overview_context_localized_stringID VARCHAR(64),
  context_localized_stringID VARCHAR(64),
  context_related_functions_localized_stringID VARCHAR(64),
  languageID VARCHAR(64),
  audio_export INT DEFAULT 0,
  pda_export INT DEFAULT 0,
  mediumID VARCHAR(64),
  PRIMARY KEY (sequenceID)
);

CREATE TABLE t_test_access_parameters (
  test_access_parameterID VARCHAR(64) NOT NULL,
  pedagogic_groupID VARCHAR(64),
  delay_before_end_formation BIGINT,
  delay_after_start_formation BIGINT,
  minimal_working_time BIGINT,
  PRIMARY KEY (test_access_parameterID)
);

CREATE TABLE t_tracking (
  trackingID VARCHAR(64) NOT NULL,
  learning_projectID VARCHAR(64),
  navigation_modeID VARCHAR(64),
  creation_date DATETIME,
  link_from VARCHAR(64),
  PRIMARY KEY (trackingID)
);

CREATE TABLE t_tracking_notions (
  tracking_notionID VARCHAR(64) NOT NULL,
  learning_projectID VARCHAR(64),
  notion_typeID VARCHAR(64),
  last_access DATETIME,
  notionID VARCHAR(64),
  PRIMARY KEY (tracking_notionID)
);

CREATE TABLE t_tracking_pedagogic_concepts (
  learning_projectID VARCHAR(64) NOT NULL,
  pedagogic_itemID VARCHAR(64) NOT NULL,
  navigation_modeID VARCHAR(64) NOT NULL,
  pedagogic_item_typeID VARCHAR(64),
  lastAccess DATETIME,
  last_access DATETIME AS (lastAccess) VIRTUAL,
  PRIMARY KEY (learning_projectID, pedagogic_itemID, navigation_modeID)
);

CREATE TABLE t_tracking_sequences (
  learning_projectID VARCHAR(64),
  sequenceID VARCHAR(64),
  reaching_end INT,
  totally_made INT DEFAULT 0,
  sequence_collectionID VARCHAR(64)
);

CREATE TABLE t_tracking_subactivities_items (
  tracking_subactivity_itemID VARCHAR(64) NOT NULL,
  tracking_activity_itemID VARCHAR(64),
  ref_subactivityID VARCHAR(64),
  total_tries_count INT,
  number_of_subactivity_completion INT,
  items_correct INT,
  items_done INT,
  complete INT DEFAULT 0,
  creation_date DATETIME,
  PRIMARY KEY (tracking_subactivity_itemID)
);

CREATE TABLE t_tracking_subactivities_production (
  tracking_subactivity_productionID VARCHAR(64) NOT NULL,
  tracking_subactivity_itemID VARCHAR(64),
  tracking_working_sessionID VARCHAR(64),
  xml_container LONGBLOB,
  date_creation DATETIME,
  PRIMARY KEY (tracking_subactivity_productionID)
);

CREATE TABLE t_tracking_subactivities_working_sessions (
  tracking_subactivity_itemID VARCHAR(64),
  tracking_working_sessionID VARCHAR(64),
  current_tries_count INT,
  xml_container LONGBLOB
);

CREATE TABLE t_tracking_working_sessions (
  tracking_working_sessionID VARCHAR(64) NOT NULL,
  tracking_activity_itemID VARCHAR(64),
  heartbeat_start DATETIME,
  heartbeat_end DATETIME,
  duration BIGINT,
  current_start DATETIME,
  current_duration BIGINT,
  real_duration BIGINT,
  PRIMARY KEY (tracking_working_sessionID)
);

CREATE TABLE t_users (
  userID VARCHAR(64) NOT NULL,
  applicationID VARCHAR(64),
  user_name VARCHAR(255),
  user_password VARCHAR(255),
  first_name VARCHAR(255),
  last_name VARCHAR(255),
  creation_date DATETIME,
  time_zoneID VARCHAR(64),
  languageID VARCHAR(64),
  email_address VARCHAR(255),
  phone_number VARCHAR(255),
  instant_messagingID VARCHAR(255),
  instant_messaging_applicationID VARCHAR(64),
  password_modified INT DEFAULT 0,
  connection_parameter_sent INT DEFAULT 0,
  registration_status VARCHAR(64),
  current_connection_sessionID VARCHAR(64),
  current_working_sessionID VARCHAR(64),
  PRIMARY KEY (userID)
);

-- workshop_itemID: the item (t_workshops_items) whose texts a row holds (DaFreeModeBase reads an item's title here)
CREATE TABLE t_workshop_details (
  title_localized_stringID VARCHAR(64),
  description_localized_stringID VARCHAR(64),
  workshop_itemID VARCHAR(64)
);

CREATE TABLE t_workshops_items (
  disciplineID VARCHAR(64),
  workshop_item_typeID VARCHAR(64),
  workshop_itemID VARCHAR(64) NOT NULL,
  PRIMARY KEY (workshop_itemID)
);
-- DaBehavior.DELETE reads p_activity_behaviour (singular) while SELECT_ALL reads p_activity_behaviours:
-- one set of rows under both names.
CREATE VIEW p_activity_behaviour AS SELECT activity_behaviourID, activity_behaviour_type FROM p_activity_behaviours;

-- ---------------------------------------------------------------------------------------------
-- Reference rows

-- _version: current version of the data = Scripts.LAST_VERSION (26) in the updater's format ("10.0.26x")
INSERT INTO _version (version) VALUES ('10.0.26x');

-- p_actors: the members of Selvivik.TellMeMore.Types.ActorType, stored by name as j_users_actors.actorID
INSERT INTO p_actors (actorID, active) VALUES ('SolutionAdministrator', 1),
  ('HostAdministrator', 1),
  ('SupportTechnician', 1),
  ('ServiceProvider', 1),
  ('ELearningProjectManager', 1),
  ('Tutor', 1),
  ('HRManager', 1),
  ('Pupil', 1);

-- p_parameters: every parameterID the Da*Parameters/Options classes write or test, with the zone each class filters on
INSERT INTO p_parameters (parameterID, parameter_zoneID) VALUES ('EnableBestPupilsPodium', 'PortalPupil'),
  ('EnableResourcesCenter', 'PortalPupil'),
  ('EnableContentDesignAndPrinting', 'ContentAndPrintingParameters'),
  ('EnableSpecificContentCreation', 'SpecificContentManagementOptions'),
  ('TutorEnableMessageTypesConsultation', 'PortalTutor'),
  ('TutorEnableMessageTypesCreation', 'PortalTutor'),
  ('TutorEnableMessageTypesModification', 'PortalTutor'),
  ('ActiveWorkingReminder', 'LearningProject'),
  ('LpSendDetailedReportToPupil', 'LearningProject'),
  ('LpSendLearningPathTestResult', 'LearningProject'),
  ('LpSendTestResultToPupil', 'LearningProject'),
  ('EnablePupilOptionsAccess', 'PupilAdditionalTasksParameters'),
  ('MessageTypesCreation', 'PupilAdditionalTasksParameters'),
  ('EnableInitialLevel', 'ClientDetailedTrackingExtended'),
  ('EnablePlanningEvents', 'ClientDetailedTrackingExtended'),
  ('EnableServicesTracking', 'ClientDetailedTrackingExtended'),
  ('EnableClientAccess', 'PortalAdmin'),
  ('EnableELearningProjectManagerAccess', 'PortalAdmin'),
  ('EnablePedagogicGroupAccess', 'PortalAdmin'),
  ('EnableServiceProviderAccess', 'PortalAdmin'),
  ('EnableSupportTechnicianAccess', 'PortalAdmin'),
  ('EnableTrackingServiceAccess', 'PortalAdmin'),
  ('EnableTutorAccess', 'PortalAdmin'),
  ('EnableTutorPoolAccess', 'PortalAdmin'),
  ('EnableCommunicationModuleAccess', 'ModulesAccessOptions'),
  ('EnableFormationCertificate', 'PupilGroupParameters'),
  ('EnableObjectiveGrid', 'PupilGroupParameters'),
  ('EnableWorkingReminder', 'PupilGroupParameters'),
  ('PositioningTestMandatory', 'PupilGroupParameters'),
  ('SendDetailedReportToPupil', 'PupilGroupParameters'),
  ('SendLearningPathTestResult', 'PupilGroupParameters'),
  ('SendTestResultToPupil', 'PupilGroupParameters'),
  ('EnableSendLearningPathToPupil', 'LearningPathManagementOptions'),
  ('EnableGlobalInformations', 'ClientDetailedTracking'),
  ('EnableTestResults', 'ClientDetailedTracking'),
  ('EnableWorkingAdvancement', 'ClientDetailedTracking'),
  ('EnableWorkingSessions', 'ClientDetailedTracking'),
  ('EnableDetailedTrackingModuleAccess', 'Client'),
  ('EnableFormationTypesModuleAccess', 'Client'),
  ('EnableLearningLanguagesModuleAccess', 'Client'),
  ('EnableCompetenceWorking', 'PupilTrackingParameters'),
  ('EnableDistanceTutoring', 'PupilTrackingParameters'),
  ('EnableProductionActivities', 'PupilTrackingParameters'),
  ('EnableSequenceAndTestWorking', 'PupilTrackingParameters');

-- p_activity_behaviours: activity_behaviourID = member name of BusinessActivityBehaviorType / PresentationActivityBehaviorType (Selvivik.TellMeMore.Types),
-- activity_behaviour_type = the "Business" / "Presentation" constants of DaBehavior
INSERT INTO p_activity_behaviours (activity_behaviourID, activity_behaviour_type) VALUES ('EnableSentenceTranslation', 'Business'),
  ('DialogueNumberOfDistracters', 'Business'),
  ('MediumWordAssociationNumberOfDistracters', 'Business'),
  ('TextCorrectionTolerance', 'Business'),
  ('EnableConjugation', 'Presentation'),
  ('EnableGrammar', 'Presentation'),
  ('EnableGlossary', 'Presentation'),
  ('EnableLinkToWordPronunciation', 'Presentation'),
  ('EnableCommentaryCard', 'Presentation'),
  ('EnableFormTranslation', 'Presentation'),
  ('UseChronometer', 'Presentation'),
  ('ChronometerDuration', 'Presentation'),
  ('RecoThreshold', 'Presentation'),
  ('SentencePronunciationEnableSETS', 'Presentation'),
  ('DialogueDisplayLocutions', 'Presentation'),
  ('DialogueDisplayQuestionAndComputerMessage', 'Presentation'),
  ('UserCanChangeRecoThreshold', 'Presentation'),
  ('FreeDialogueDisplayContextText', 'Presentation'),
  ('FreeDialogueDisplayBalloonsMode', 'Presentation'),
  ('FreeDialogueLoopSameQuestionMaxCount', 'Presentation');
-- the other members of both enumerations, which the activities' business objects expect of a cell (BoActivity)
INSERT INTO p_activity_behaviours (activity_behaviourID, activity_behaviour_type) VALUES ('ExpectingSpeech', 'Business'),
  ('ExpectingTextAlso', 'Business'),
  ('MotherTongueTranslation', 'Business'),
  ('NumberOfNoAnswer', 'Business'),
  ('RandomOrder', 'Business'),
  ('RandomSelection', 'Business'),
  ('ShowExplanations', 'Business'),
  ('ShuffleChoices', 'Business'),
  ('Target', 'Business'),
  ('Arrows', 'Presentation'),
  ('AsAnnotatedExercises', 'Presentation'),
  ('AsExplicitExercise', 'Presentation'),
  ('AsProgressiveExercises', 'Presentation'),
  ('AsSetOfExercises', 'Presentation'),
  ('AsVerbsExercise', 'Presentation'),
  ('AsWordDescriptionExercise', 'Presentation'),
  ('AsWordDescriptionExerciseWithAnnotations', 'Presentation'),
  ('AsWordTranslationExercise', 'Presentation'),
  ('AskForHint', 'Presentation'),
  ('AwaitingAnswer', 'Presentation'),
  ('BetaAreaVisible', 'Presentation'),
  ('CatchphraseInstruction', 'Presentation'),
  ('CheckList', 'Presentation'),
  ('ChronometerDisplay', 'Presentation'),
  ('Clipboard', 'Presentation'),
  ('ClockwiseDial', 'Presentation'),
  ('ContentsMixed', 'Presentation'),
  ('DefineInstructions', 'Presentation'),
  ('DialogueInstruction', 'Presentation'),
  ('DifficultyTrainer', 'Presentation'),
  ('DiscussionAboutAnswer', 'Presentation'),
  ('DiscussionAboutLatestAnswer', 'Presentation'),
  ('DiscussionPageTakesPriority', 'Presentation'),
  ('DisplayAndReadSlowWithSpeaker', 'Presentation'),
  ('DisplayAndReadSlowWithoutSpeaker', 'Presentation'),
  ('DisplayAndReadWithSpeaker', 'Presentation'),
  ('DisplayAndReadWithoutSpeaker', 'Presentation'),
  ('DisplayType', 'Presentation'),
  ('DisplayWithSpeaker', 'Presentation'),
  ('DisplayWithoutSpeaker', 'Presentation'),
  ('Distractor', 'Presentation'),
  ('Edit', 'Presentation'),
  ('EndOfActivity', 'Presentation'),
  ('Evaluation', 'Presentation'),
  ('ExercisePlayer', 'Presentation'),
  ('ExtendedInteractionReadingRecord', 'Presentation'),
  ('ExtendedInteractionReadingRecordKeyboard', 'Presentation'),
  ('ExtendedInteractionSpeechPronunciationAssessmentKeyboardMouse', 'Presentation'),
  ('GlobalFeedback', 'Presentation'),
  ('Hint', 'Presentation'),
  ('HoleVisible', 'Presentation'),
  ('ImageInstruction', 'Presentation'),
  ('Instruction', 'Presentation'),
  ('InstructionDialog', 'Presentation'),
  ('Integral', 'Presentation'),
  ('ItemSelectable', 'Presentation'),
  ('Keyboard', 'Presentation'),
  ('ListenPictureSentence', 'Presentation'),
  ('ListenSentencesIterative', 'Presentation'),
  ('ListeningTrainer', 'Presentation'),
  ('MaxPlayTimeInSeconds', 'Presentation'),
  ('MistakeManagement', 'Presentation'),
  ('ModelChoice', 'Presentation'),
  ('MouseOverVisible', 'Presentation'),
  ('Multi', 'Presentation'),
  ('NRandom', 'Presentation'),
  ('NRandomPonderated', 'Presentation'),
  ('NRandomUniform', 'Presentation'),
  ('NameCheck', 'Presentation'),
  ('NavigationType', 'Presentation'),
  ('NewActivity', 'Presentation'),
  ('NewItem', 'Presentation'),
  ('NewPresentation', 'Presentation'),
  ('NewSubActivity', 'Presentation'),
  ('NextToTheNext', 'Presentation'),
  ('NextToTheNextToTheNext', 'Presentation'),
  ('NextToTheNextToTheNextToTheNext', 'Presentation'),
  ('NormalMistakeHandling', 'Presentation'),
  ('OnLearningPath', 'Presentation'),
  ('OnlyLatestAnswerPossible', 'Presentation'),
  ('OptimalSequence', 'Presentation'),
  ('PhonemesTrainer', 'Presentation'),
  ('Playback', 'Presentation'),
  ('PointToNextWord', 'Presentation'),
  ('PopupInstruction', 'Presentation'),
  ('PreviousNextButtonsInstruction', 'Presentation'),
  ('ProgressionDisplay', 'Presentation'),
  ('PronunciationTrainer', 'Presentation'),
  ('Quiz', 'Presentation'),
  ('Random', 'Presentation'),
  ('RandomPonderated', 'Presentation'),
  ('RandomUniform', 'Presentation'),
  ('ReadInstructions', 'Presentation'),
  ('ReadQuestion', 'Presentation'),
  ('RecoSentenceMgt', 'Presentation'),
  ('RecoSentenceMgtWithFeedbacks', 'Presentation'),
  ('RecoSentenceMgtWithScenarios', 'Presentation'),
  ('Record', 'Presentation'),
  ('RefSentence', 'Presentation'),
  ('ReorderAllowed', 'Presentation'),
  ('RepetitionTrainer', 'Presentation'),
  ('RepetitionWithSpeaker', 'Presentation'),
  ('RepetitionWithoutSpeaker', 'Presentation'),
  ('Replay', 'Presentation'),
  ('ReplayModel', 'Presentation'),
  ('ReqMTReveal', 'Presentation'),
  ('ReqReveal', 'Presentation'),
  ('RequestAnotherExampleFromConsistency', 'Presentation'),
  ('Sequential', 'Presentation'),
  ('ShowSolution', 'Presentation'),
  ('SignalOnVoiceActivity', 'Presentation'),
  ('SimpleDisplayData', 'Presentation'),
  ('SimpleInteractionData', 'Presentation'),
  ('SimpleInteractionKeyboard', 'Presentation'),
  ('SimpleInteractionMouse', 'Presentation'),
  ('SlideShow', 'Presentation'),
  ('SmartMistakeHandling', 'Presentation'),
  ('Sound', 'Presentation'),
  ('SpeechRecoPostfiltering', 'Presentation'),
  ('SpeechRecoPrefiltering', 'Presentation'),
  ('SplashScreenInstruction', 'Presentation'),
  ('SpotlightPhrase', 'Presentation'),
  ('StartTimer', 'Presentation'),
  ('StopSignalOnVoiceActivity', 'Presentation'),
  ('SubActivityBehavior', 'Presentation'),
  ('SynthesisForbidden', 'Presentation'),
  ('TimeOut', 'Presentation'),
  ('TipItemInstruction', 'Presentation'),
  ('Toolbar', 'Presentation'),
  ('TranslationStaple', 'Presentation'),
  ('TranslationVisible', 'Presentation'),
  ('Type1', 'Presentation'),
  ('Type2', 'Presentation'),
  ('Type3', 'Presentation'),
  ('Type4', 'Presentation'),
  ('Type5', 'Presentation'),
  ('Type6', 'Presentation'),
  ('Type7', 'Presentation'),
  ('Type8', 'Presentation'),
  ('TypeOfActivityType', 'Presentation'),
  ('TypeOfAudioFeedback', 'Presentation'),
  ('TypeOfChronometer', 'Presentation'),
  ('TypeOfInstruction', 'Presentation'),
  ('TypeOfNavigation', 'Presentation'),
  ('TypeOfScreen', 'Presentation'),
  ('TypeOfSolution', 'Presentation'),
  ('TypeOfVisualFeedback', 'Presentation'),
  ('UK', 'Presentation'),
  ('US', 'Presentation'),
  ('UseHistoryBegin', 'Presentation'),
  ('UsingContext', 'Presentation'),
  ('Visibility', 'Presentation'),
  ('Waveform', 'Presentation'),
  ('WordByWord', 'Presentation'),
  ('WordOffline', 'Presentation'),
  ('WordOrder', 'Presentation'),
  ('WordOrderWithReco', 'Presentation');

-- p_disciplines / j_disciplines_languages: ids 1-14 and cultures from Selvivik.Types.Languages.GetDisciplineIdFromCulture;
-- rows 00007-00014 exactly as the updater's V24 script inserts them, 00006 renamed STR_SPANISH as in V25.
-- The resourceIDs of 00001-00005 are not given by the code (named after the V24 ones).
INSERT INTO p_disciplines (disciplineID, resourceID, discipline_enabled, description_resourceID) VALUES ('00001', 'LAN_STR_ANGLAIS', 1, NULL),
  ('00002', 'LAN_STR_FRANCAIS', 1, NULL),
  ('00003', 'LAN_STR_ALLEMAND', 1, NULL),
  ('00004', 'LAN_STR_AMERICAIN', 1, NULL),
  ('00005', 'LAN_STR_ITALIEN', 1, NULL),
  ('00006', 'STR_SPANISH', 1, NULL),
  ('00007', 'LAN_STR_NEERLANDAIS', 1, NULL),
  ('00008', 'LAN_STR_MEXICAN', 1, NULL),
  ('00009', 'STR_FRENCH_CANADIAN', 1, NULL),
  ('00010', 'STR_AMERICAN_CANADIAN', 1, NULL),
  ('00012', 'LAN_STR_CHINOIS', 1, NULL),
  ('00014', 'LAN_STR_JAPONAIS', 1, NULL);
INSERT INTO j_disciplines_languages (disciplineID, languageID) VALUES ('00001', 'en-GB'),
  ('00002', 'fr-FR'),
  ('00003', 'de-DE'),
  ('00004', 'en-US'),
  ('00005', 'it-IT'),
  ('00006', 'es-ES'),
  ('00007', 'nl-NL'),
  ('00008', 'es-MX'),
  ('00009', 'fr-CA'),
  ('00010', 'en-CA'),
  ('00012', 'zh-CN'),
  ('00014', 'ja-JP');

-- p_languages / p_languages_alternatives: interface languages. fr-CA and en-CA (disabled) and the alternatives as the V24 script
-- inserts them; es-ES resourceID as V25 sets it. The other names/resourceIDs are not given by the code.
INSERT INTO p_languages (languageID, name, resourceID, enable) VALUES ('en-GB', 'English', 'STR_ENGLISH', 1),
  ('fr-FR', 'Français', 'STR_FRENCH', 1),
  ('de-DE', 'Deutsch', 'STR_GERMAN', 1),
  ('en-US', 'English (US)', 'STR_AMERICAN', 1),
  ('it-IT', 'Italiano', 'STR_ITALIAN', 1),
  ('es-ES', 'Español', 'STR_SPANISH', 1),
  ('fr-CA', 'Français Canadien', 'STR_FRENCH_CANADIAN', 0),
  ('en-CA', 'English Canadian', 'STR_ENGLISH_CANADIAN ', 0);
INSERT INTO p_languages_alternatives (languageID, alternative_languageId, language_order) VALUES ('en-GB', 'en-GB', 1),
  ('fr-FR', 'fr-FR', 1),
  ('de-DE', 'de-DE', 1),
  ('en-US', 'en-US', 1),
  ('en-US', 'en-GB', 2),
  ('it-IT', 'it-IT', 1),
  ('es-ES', 'es-ES', 1),
  ('fr-CA', 'fr-CA', 1),
  ('fr-CA', 'fr-FR', 2),
  ('en-CA', 'en-CA', 1);

-- p_objective_types: the two objective types DaSequence.SELECT_OBJECTIVES_FOR_SEQUENCE asks for (by resourceID)
INSERT INTO p_objective_types (objective_typeID, resourceID) VALUES ('GrammarPoints', 'STR_GRAMMAR_POINTS'),
  ('IndexedCategory', 'STR_INDEXED_CATEGORY');

-- p_indexed_objectives / j_activity_type_objectives: the skills (Types.Skills names, read by DaGlobalSynthesis and
-- DaSequence.GetSkills under STR_INDEXED_CATEGORY) and the skills each scored activity type works
INSERT INTO p_indexed_objectives (indexed_objectiveID, objective_typeID) VALUES ('WrittenExpression', 'IndexedCategory'),
  ('OralExpression', 'IndexedCategory'),
  ('WrittenComprehension', 'IndexedCategory'),
  ('OralComprehension', 'IndexedCategory');
INSERT INTO j_activity_type_objectives (activity_typeID, indexed_objectiveID) VALUES ('DialogueExpressionWithoutReco', 'OralExpression'),
  ('DialogueExpressionWithReco', 'OralExpression'),
  ('WordOrderWithReco', 'OralExpression'),
  ('PronunciationSentence', 'OralExpression'),
  ('PronunciationPhoneme', 'OralExpression'),
  ('PronunciationWord', 'OralExpression'),
  ('MediumWordAssociationWithReco', 'OralExpression'),
  ('RightWordWithReco', 'OralExpression'),
  ('FreeDialogue', 'OralExpression'),
  ('RolePlayingDubbing', 'OralExpression'),
  ('DialogueComprehensionWithoutReco', 'OralComprehension'),
  ('DialogueComprehensionWithReco', 'OralComprehension'),
  ('CrosswordsAudioDiffusion', 'OralComprehension'),
  ('Dictation', 'OralComprehension'),
  ('Question', 'OralComprehension'),
  ('MixedWordsAudioDiffusion', 'OralComprehension'),
  ('Dictation', 'WrittenExpression'),
  ('Writing', 'WrittenExpression'),
  ('TextTransformation', 'WrittenExpression'),
  ('WordOrderWithoutReco', 'WrittenExpression'),
  ('FillInTheBlanks', 'WrittenExpression'),
  ('GrammarPractice', 'WrittenExpression'),
  ('SentencePractice', 'WrittenExpression'),
  ('WordAssociation', 'WrittenComprehension'),
  ('CrosswordsTranslation', 'WrittenComprehension'),
  ('MediumWordAssociationWithoutReco', 'WrittenComprehension'),
  ('RightWordWithoutReco', 'WrittenComprehension'),
  ('MysteryPhrase', 'WrittenComprehension'),
  ('Riddle', 'WrittenComprehension'),
  ('Patchwork', 'WrittenComprehension'),
  ('WordAndThemes', 'WrittenComprehension'),
  ('WordAndFunctions', 'WrittenComprehension'),
  ('MapPlacement', 'WrittenComprehension'),
  ('MixedWordsText', 'WrittenComprehension');

-- p_time_zones: time_zone = offset from UTC in seconds (DaTool.TransformTimeSpanToBusiness); one row per whole-hour offset
INSERT INTO p_time_zones (time_zoneID, resourceID, time_zone, row_order) VALUES ('UTC-12:00', 'STR_TIMEZONE_UTC-12:00', -43200, 1),
  ('UTC-11:00', 'STR_TIMEZONE_UTC-11:00', -39600, 2),
  ('UTC-10:00', 'STR_TIMEZONE_UTC-10:00', -36000, 3),
  ('UTC-09:00', 'STR_TIMEZONE_UTC-09:00', -32400, 4),
  ('UTC-08:00', 'STR_TIMEZONE_UTC-08:00', -28800, 5),
  ('UTC-07:00', 'STR_TIMEZONE_UTC-07:00', -25200, 6),
  ('UTC-06:00', 'STR_TIMEZONE_UTC-06:00', -21600, 7),
  ('UTC-05:00', 'STR_TIMEZONE_UTC-05:00', -18000, 8),
  ('UTC-04:00', 'STR_TIMEZONE_UTC-04:00', -14400, 9),
  ('UTC-03:00', 'STR_TIMEZONE_UTC-03:00', -10800, 10),
  ('UTC-02:00', 'STR_TIMEZONE_UTC-02:00', -7200, 11),
  ('UTC-01:00', 'STR_TIMEZONE_UTC-01:00', -3600, 12),
  ('UTC+00:00', 'STR_TIMEZONE_UTC+00:00', 0, 13),
  ('UTC+01:00', 'STR_TIMEZONE_UTC+01:00', 3600, 14),
  ('UTC+02:00', 'STR_TIMEZONE_UTC+02:00', 7200, 15),
  ('UTC+03:00', 'STR_TIMEZONE_UTC+03:00', 10800, 16),
  ('UTC+04:00', 'STR_TIMEZONE_UTC+04:00', 14400, 17),
  ('UTC+05:00', 'STR_TIMEZONE_UTC+05:00', 18000, 18),
  ('UTC+06:00', 'STR_TIMEZONE_UTC+06:00', 21600, 19),
  ('UTC+07:00', 'STR_TIMEZONE_UTC+07:00', 25200, 20),
  ('UTC+08:00', 'STR_TIMEZONE_UTC+08:00', 28800, 21),
  ('UTC+09:00', 'STR_TIMEZONE_UTC+09:00', 32400, 22),
  ('UTC+10:00', 'STR_TIMEZONE_UTC+10:00', 36000, 23),
  ('UTC+11:00', 'STR_TIMEZONE_UTC+11:00', 39600, 24),
  ('UTC+12:00', 'STR_TIMEZONE_UTC+12:00', 43200, 25),
  ('UTC+13:00', 'STR_TIMEZONE_UTC+13:00', 46800, 26),
  ('UTC+14:00', 'STR_TIMEZONE_UTC+14:00', 50400, 27);
